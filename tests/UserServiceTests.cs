/*
 * Integration tests for UserService that run every call against real database rows. Each test
 * builds its own company, users and groups through the Data helpers, then checks one service
 * call's results. The tests cover user lookups, login and SSO token checks, registration, roles,
 * and the group invitation flow from pending to accepted or rejected. Nothing is shared between
 * tests except the database, so each test only asserts on rows it created itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.Bliss.Domain.Post;
using com.Bliss.Domain.User;
using com.Bliss.Infrastructure;
using com.Bliss.ServiceFacade.User.Request;
using com.Bliss.Services;
using Xunit;

namespace BackEnd.Tests
{
    public class UserServiceTests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for every test, so each test gets its own
        /// UserService.
        /// </summary>
        readonly IUserService service = new UserService();

        [Fact]
        public void GetUsersListsTheCompanysUsers()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company);
            // A user in a second company must be left out, which shows that GetUsers filters by
            // CompanyId.
            Data.NewUser(Data.NewCompany());
            var users = service.GetUsers(new GetUsersRequest { CompanyId = company }).DataCollection;
            // The IDs are sorted because the service's order is not checked, and the expected
            // array lists ann first, so this expects IDs to grow in creation order.
            Assert.Equal(new[] { ann.ID, bob.ID }, users.Select(u => u.ID).OrderBy(i => i));
        }

        [Fact]
        public void GetBotUserFindsTheCompanysBot()
        {
            int company = Data.NewCompany();
            Data.NewUser(company);
            // IsBot is set on an entity written straight to the context, because the Data helpers
            // here only make ordinary users.
            var bot = new User { CompanyID = company, Email = Data.NewEmail(), Name = "Bot", RegisterDate = DateTime.Now, IsBot = true };
            using (var db = new PostDbContext())
            {
                db.Users.Add(bot);
                db.SaveChanges();
            }
            Assert.Equal(bot.ID, service.GetBotUser(new GetUsersRequest { CompanyId = company }).Data.ID);
        }

        [Fact]
        public void GetUserReadsOneUserAndNothingForAnUnknownId()
        {
            IUser ann = Data.NewUser(Data.NewCompany());
            Assert.Equal(ann.Email, service.GetUser(new GetUserRequest { UserID = ann.ID }).Data.Email);
            // -1 stands for an ID no row has; an unknown user gives null Data and no errors, not a
            // failure.
            var unknown = service.GetUser(new GetUserRequest { UserID = -1 });
            Assert.Null(unknown.Data);
            Assert.False(unknown.HasErrors);
        }

        [Fact]
        public void ValidateUserLoginSignsInAndStampsLastLogin()
        {
            IUser ann = Data.NewUser(Data.NewCompany());
            // The time is taken before the login call, so a LastLogin stamped during the call
            // compares at or after it.
            DateTime before = DateTime.Now;
            // This relies on users made by Data.NewUser accepting the password "secret".
            var user = service.ValidateUserLogin(new ValidateUserLoginRequest { Email = ann.Email, Password = "secret" }).Data;
            Assert.Equal(ann.ID, user.ID);
            Assert.True(user.LastLogin >= before);
            // A wrong password also gives null Data rather than an error.
            Assert.Null(service.ValidateUserLogin(new ValidateUserLoginRequest { Email = ann.Email, Password = "wrong" }).Data);
        }

        [Fact]
        public void ValidateUserSsoTokenFindsTheUserWithThatToken()
        {
            IUser ann = Data.NewUser(Data.NewCompany());
            Assert.Equal(ann.ID, service.ValidateUserSsoToken(new ValidateUserSsoTokenRequest { SsoToken = ann.Token }).Data.ID);
        }

        [Fact]
        public void GetFriendsListsTheCompanysOtherUsers()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company);
            var friends = service.GetFriends(new GetFriendsRequest { UserID = ann.ID, CompanyId = company }).DataCollection;
            Assert.Equal(bob.ID, friends.Single().ID);
        }

        [Fact]
        public void CreateUserRegistersAndRefusesAnEmailAlreadyUsed()
        {
            int company = Data.NewCompany();
            var request = new CreateUserRequest { CompanyId = company, EmailId = Data.NewEmail(), Password = "pw", Name = "Ann", Country = "NL" };
            var created = service.CreateUser(request);
            Assert.False(created.HasErrors);
            // The token returned in created.Data is used to load the new user, which also checks
            // that a fresh user's token is accepted.
            IUser user = service.ValidateUserSsoToken(new ValidateUserSsoTokenRequest { SsoToken = created.Data }).Data;
            // The object arrays let one assertion compare company, email, name, country and the
            // IsBot flag, which must be false for a registered user.
            Assert.Equal(new object[] { company, request.EmailId, "Ann", "NL", false }, new object[] { user.CompanyID, user.Email, user.Name, user.Country, user.IsBot });
            // The same request is sent again, so only the email clash can cause the refusal.
            var again = service.CreateUser(request);
            Assert.True(again.HasErrors);
            Assert.Equal(new[] { "Email already exists." }, again.Errors);
        }

        [Fact]
        public void IsUserInRoleAnswersForTheUsersRoleNames()
        {
            IUser ann = Data.NewUser(Data.NewCompany());
            // The "N" format gives 32 hex digits with no hyphens, so each run has a role name no
            // other row uses.
            string roleName = Guid.NewGuid().ToString("N");
            using (var db = new PostDbContext())
            {
                var role = db.Set<Role>().Add(new Role { RoleName = roleName });
                // The link goes through the Role entity itself, so the role's key does not need to
                // be known before SaveChanges.
                db.Set<UserRole>().Add(new UserRole { UserId = ann.ID, Role = role });
                db.SaveChanges();
            }
            Assert.True(service.IsUserInRole(new IsUserInRoleRequest { UserId = ann.ID, RoleName = roleName }).Data);
            // A role name the user does not hold answers false, with no error.
            Assert.False(service.IsUserInRole(new IsUserInRoleRequest { UserId = ann.ID, RoleName = "no such role" }).Data);
        }

        [Fact]
        public void CreateGroupSavesItWithItsCreatorAcceptedAndRefusesANameAlreadyUsed()
        {
            IUser ann = Data.NewUser(Data.NewCompany());
            IGroup group = Data.NewGroup(ann);
            Assert.Equal(ann.ID, group.CreatorId);
            // Creating a group also gives its creator an Accepted membership row.
            Assert.Equal("Accepted", service.GetGroupStatus(new GetGroupStatusRequest { GroupId = group.Id, UserId = ann.ID }).Data.Status);
            var again = service.CreateGroup(new CreateGroupRequest { UserId = ann.ID, GroupName = group.GroupName });
            // Only the group name is reused, and that is enough for the refusal.
            Assert.Equal(new[] { "Group name already exists." }, again.Errors);
        }

        [Fact]
        public void GetGroupReadsTheGroup()
        {
            IGroup group = Data.NewGroup(Data.NewUser(Data.NewCompany()));
            Assert.Equal(group.GroupName, service.GetGroup(new GetGroupRequest { GroupId = group.Id }).Data.GroupName);
        }

        [Fact]
        public void GetGroupsUsersListsAcceptedMembersOnly()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company);
            IGroup group = Data.NewGroup(ann);
            // Bob's invitation stays pending, so only ann counts as a member.
            Invite(group, bob);
            var members = service.GetGroupsUsers(new GetGroupsUsersRequest { GroupId = group.Id }).DataCollection;
            Assert.Equal(ann.ID, members.Single().ID);
        }

        [Fact]
        public void GetUserGroupsListsGroupsTheUserAccepted()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company);
            IGroup own = Data.NewGroup(bob);
            // Bob is only invited to ann's group, so just his own group, where he is accepted as
            // creator, should be listed.
            Invite(Data.NewGroup(ann), bob);
            var groups = service.GetUserGroups(new GetUserGroupsRequest { UserId = bob.ID }).DataCollection;
            Assert.Equal(own.Id, groups.Single().Id);
        }

        [Fact]
        public void SearchUsersFindsTheUserWithThatEmail()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company);
            Data.NewUser(company);
            // The second user in the same company must not match the search.
            Assert.Equal(ann.ID, service.SearchUsers(new SearchUsersRequest { EmailId = ann.Email }).DataCollection.Single().ID);
        }

        [Fact]
        public void GetGroupStatusReadsTheUsersMembership()
        {
            IUser ann = Data.NewUser(Data.NewCompany());
            IGroup group = Data.NewGroup(ann);
            IUserGroup row = service.GetGroupStatus(new GetGroupStatusRequest { GroupId = group.Id, UserId = ann.ID }).Data;
            // The creator's row carries "Creator" as its message.
            Assert.Equal(new object[] { group.Id, ann.ID, "Creator" }, new object[] { row.GroupId, row.UserId, row.Message });
        }

        [Fact]
        public void InviteUsersToGroupAddsAPendingRowForEachUser()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company), cid = Data.NewUser(company);
            IGroup group = Data.NewGroup(ann);
            Invite(group, bob, cid);
            foreach (IUser user in new[] { bob, cid })
            {
                IUserGroup row = service.GetGroupStatus(new GetGroupStatusRequest { GroupId = group.Id, UserId = user.ID }).Data;
                // Every invited user gets the request's message and a Pending status.
                Assert.Equal(new object[] { "Pending", "join us" }, new object[] { row.Status, row.Message });
            }
        }

        [Fact]
        public void GetPendingGroupInvitationsListsTheUsersPendingRows()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company);
            IGroup group = Data.NewGroup(ann);
            // Bob's own group gives him an accepted row, which must not appear among his pending
            // invitations.
            Data.NewGroup(bob);
            Invite(group, bob);
            var pending = service.GetPendingGroupInvitations(new GetPendingGroupInvitationsRequest { UserId = bob.ID }).DataCollection;
            Assert.Equal(group.Id, pending.Single().GroupId);
        }

        [Fact]
        public void AcceptGroupInvitationMakesTheUserAMember()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company);
            IGroup group = Data.NewGroup(ann);
            // Invite returns bob's pending row, and its Id is the UserGroupId that accept and
            // reject use.
            IUserGroup invitation = Invite(group, bob);
            Assert.False(service.AcceptGroupInvitation(new AcceptGroupInvitationRequest { UserGroupId = invitation.Id }).HasErrors);
            Assert.Equal("Accepted", service.GetGroupStatus(new GetGroupStatusRequest { GroupId = group.Id, UserId = bob.ID }).Data.Status);
            // Once accepted, bob also appears in the group's member list.
            Assert.Contains(bob.ID, service.GetGroupsUsers(new GetGroupsUsersRequest { GroupId = group.Id }).DataCollection.Select(u => u.ID));
        }

        [Fact]
        public void RejectGroupInvitationMarksTheRowRejected()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company);
            IGroup group = Data.NewGroup(ann);
            IUserGroup invitation = Invite(group, bob);
            Assert.False(service.RejectGroupInvitation(new RejectGroupInvitationRequest { UserGroupId = invitation.Id }).HasErrors);
            Assert.Equal("Rejected", service.GetGroupStatus(new GetGroupStatusRequest { GroupId = group.Id, UserId = bob.ID }).Data.Status);
            // After rejection the row is kept with status Rejected but no longer counts as
            // pending.
            Assert.Empty(service.GetPendingGroupInvitations(new GetPendingGroupInvitationsRequest { UserId = bob.ID }).DataCollection);
        }

        /// <summary>
        /// Invites the users with the message "join us", fails the test if the service reports
        /// errors, and returns the membership row of the first user only. With no users given,
        /// users[0] throws IndexOutOfRangeException.
        /// </summary>
        IUserGroup Invite(IGroup group, params IUser[] users)
        {
            var response = service.InviteUsersToGroup(new InviteUsersToGroupRequest { GroupId = group.Id, Message = "join us", UserIds = users.Select(u => u.ID).ToList() });
            Assert.False(response.HasErrors);
            return service.GetGroupStatus(new GetGroupStatusRequest { GroupId = group.Id, UserId = users[0].ID }).Data;
        }
    }
}
