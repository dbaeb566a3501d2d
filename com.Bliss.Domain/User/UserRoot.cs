/*
 * Serves user, login and group-membership queries and updates, and each method opens its own
 * UserDbContext. Membership is stored as UserGroup rows whose Status holds the name of an
 * Invitaion value. CreateGroup adds an Accepted row for the creator and InviteUsersToGroup adds
 * Pending rows; AcceptGroupInvitation or RejectGroupInvitation later change that status. Member
 * and group listings read only Accepted rows, then load each User or Group again through GetUser
 * or GetGroup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.Bliss.Infrastructure;

namespace com.Bliss.Domain.User
{
    public class UserRoot
    {
        /// <summary>
        /// The query is deferred, so it only runs when the caller enumerates the result.
        /// </summary>
        public IEnumerable<User> GetUsers(int companyId)
        {
            var db = new UserDbContext();
            var users = db.Users.Where(u => u.CompanyID == companyId);
            return users.AsEnumerable<User>();
        }

        public User GetBotUser(int companyID)
        {
            var db = new UserDbContext();
            // If a company has several users with IsBot set, whichever row the database returns
            // first is chosen. The result is null when there is none.
            var user = db.Users.FirstOrDefault(u => u.CompanyID == companyID && u.IsBot == true);
            return user;
        }

        public User GetUser(int userID)
        {
            var db = new UserDbContext();
            // Returns null for an unknown id, and throws if more than one row matches.
            var user = db.Users.SingleOrDefault(u => u.ID == userID);
            return user;
        }

        /// <summary>
        /// Returns the user whose Email and Password both equal the arguments, after saving the
        /// current local time as LastLogin. It returns null on no match and also on any exception,
        /// such as duplicate matches or a failed save.
        /// </summary>
        public User ValidateUserLogin(string email, string password)
        {
            try
            {
                var db = new UserDbContext();
                var user = db.Users.SingleOrDefault(u => u.Email == email && u.Password == password);
                if (user != null)
                {
                    user.LastLogin = DateTime.Now;
                    db.SaveChanges();
                }
                return user;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public User ValidateUserLogin(string ssoToken)
        {
            try
            {
                var db = new UserDbContext();
                // Works like the email overload but matches on the Token that CreateUser
                // generates, with the same null result on no match or error.
                var user = db.Users.SingleOrDefault(u => u.Token == ssoToken);
                if (user != null)
                {
                    user.LastLogin = DateTime.Now;
                    db.SaveChanges();
                }
                return user;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IEnumerable<User> GetFriends(int userID, int companyID)
        {
            var db = new UserDbContext();
            // Every other user of the same company counts as a friend here; Friend records are not
            // consulted.
            var friends = db.Users.Where(u => u.CompanyID == companyID && u.ID != userID);
            return friends.AsEnumerable<User>();
        }

        // Group Management 

        public void CreateGroup(int userId, string groupName, string Description, string image)
        {
            var db = new UserDbContext();
            Group grp = new Group();
            // Group names must be unique across all groups, not just per creator. A taken name
            // throws below, and nothing is saved.
            var group = db.Groups.FirstOrDefault(g => g.GroupName == groupName);
            if (group == null)
            {
                grp.GroupName = groupName;
                grp.Description = Description;
                grp.CreatorId = userId;
                grp.ImageName = image;
                grp.CreatedOn = DateTime.Now;

                db.Groups.Add(grp);
                // This first save assigns grp.Id, which the creator's UserGroup row needs. If the
                // second save fails, the group stays saved without a creator row.
                db.SaveChanges();

                // The creator joins as Accepted at once, so the group shows in GetUserGroups and
                // the creator in GetGroupsUsers.
                UserGroup ug = new UserGroup
                {
                    UserId = userId,
                    GroupId = grp.Id,
                    Message = "Creator",
                    Status = Invitaion.Accepted.ToString(),
                    JoinDate = DateTime.Now
                };
                db.UserGroups.Add(ug);
                db.SaveChanges();
            }
            else
            {
                throw new Exception("Group name already exists.");
            }
        }

        public string CreateUser(int companyId, string emailId, string password, string name, string country, string description, string image)
        {
            var db = new UserDbContext();
            User user = new User();
            // Email must be unused across all companies; otherwise an exception is thrown and
            // nothing is saved.
            var  checkUser = db.Users.FirstOrDefault(g => g.Email == emailId);
            if (checkUser == null)
            {
                user.Email = emailId;
                user.CompanyID = companyId;
                user.Password = password;
                user.Name = name;
                user.Country = country;
                user.Description = description;
                user.ImageName = image;
                user.RegisterDate = DateTime.Now;
                user.LastLogin = DateTime.Now;
                // This new GUID string is returned to the caller and later matched by the token
                // overload of ValidateUserLogin.
                user.Token = Guid.NewGuid().ToString();
                user.IsBot = false;

                db.Users.Add(user);
                db.SaveChanges();
                return user.Token;
            }
            else
            {
                throw new Exception("Email already exists.");
            }
        }

        public bool IsUserInRole(int userId, string roleName)
        {
            // Compares each role's RoleName exactly through the UserRoles navigation collection.
            // An unknown userId makes GetUser return null, so this line then throws.
            var role = GetUser(userId).UserRoles.FirstOrDefault(ur => ur.Role.RoleName == roleName);
            if (role == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public Group GetGroup(int groupId)
        {
            var db = new UserDbContext();
            var group = db.Groups.SingleOrDefault(u => u.Id == groupId);
            return group;
        }

        public IEnumerable<User> GetGroupsUsers(int groupId)
        {
            // The query compares Status with this precomputed string rather than calling ToString
            // inside the expression.
            string status = Invitaion.Accepted.ToString();
            var db = new UserDbContext();
            var usergroups = db.UserGroups.Where(g => g.GroupId == groupId && g.Status == status);
            List<User> lstUsers = new List<User>();
            // Each Accepted row costs one more GetUser query. A row whose user no longer exists
            // adds null to the list.
            foreach(var u in usergroups)
            {
                lstUsers.Add(GetUser(u.UserId));
            }
            return lstUsers.AsEnumerable<User>();
        }

        public IEnumerable<Group> GetUserGroups(int userId)
        {
            string status = Invitaion.Accepted.ToString();
            var db = new UserDbContext();
            var usergroups = db.UserGroups.Where(g => g.UserId == userId && g.Status == status);
            List<Group> lstGroups = new List<Group>();
            foreach (var g in usergroups)
            {
                // Same pattern as GetGroupsUsers: one GetGroup query per Accepted row, with null
                // added for a missing group.
                lstGroups.Add(GetGroup(g.GroupId));
            }
            return lstGroups.AsEnumerable<Group>();
        }

        public IEnumerable<User> SearchUsers(string emailId, int groupId)
        {
            var db = new UserDbContext();
            // Matches the email exactly, so users created through CreateUser give at most one
            // result.
            var users = db.Users.Where(u => u.Email == emailId);
            return users.AsEnumerable<User>();
        }

        public UserGroup GetGroupStatus(int groupId, int userId)
        {
            var db = new UserDbContext();
            // Returns the row in any status, or null. SingleOrDefault throws if the pair has more
            // than one row, and InviteUsersToGroup adds rows without checking for existing ones.
            var usergroup = db.UserGroups.SingleOrDefault(u => u.UserId == userId && u.GroupId == groupId);
            return usergroup;
        }

        public void InviteUsersToGroup(List<int> userIds, string Message, int groupId)
        {
            var db = new UserDbContext();
            // All invitations share one context and are written together by the single SaveChanges
            // after the loop. An empty list writes nothing.
            foreach(var userId in userIds)
            {
                UserGroup ug = new UserGroup
                {
                    UserId = userId,
                    GroupId = groupId,
                    Message = Message,
                    Status = Invitaion.Pending.ToString(),
                    JoinDate = DateTime.Now
                };
                db.UserGroups.Add(ug);
            }
            db.SaveChanges();
        }

        public IEnumerable<UserGroup> GetPendingGroupInvitations(int userId)
        {
            string status = Invitaion.Pending.ToString();
            var db = new UserDbContext();
            var pendingInvitations = db.UserGroups.Where(u => u.UserId == userId && u.Status == status);
            return pendingInvitations.AsEnumerable<UserGroup>();
        }

        public void AcceptGroupInvitation(int userGroupId)
        {
            var db = new UserDbContext();
            // For an unknown id nothing changes, and SaveChanges has nothing to write.
            var usergroup = db.UserGroups.SingleOrDefault(ug => ug.Id == userGroupId);
            if (usergroup != null)
            {
                usergroup.Status = Invitaion.Accepted.ToString();
                // JoinDate is overwritten with the acceptance time, replacing the invitation time.
                usergroup.JoinDate = DateTime.Now;
            }
            db.SaveChanges();
        }

        public void RejectGroupInvitation(int userGroupId)
        {
            var db = new UserDbContext();
            var usergroup = db.UserGroups.SingleOrDefault(ug => ug.Id == userGroupId);
            if (usergroup != null)
            {
                // The rejected row stays in the table with JoinDate set to the rejection time.
                // Listings and pending queries skip it because they filter on another status.
                usergroup.Status = Invitaion.Rejected.ToString();
                usergroup.JoinDate = DateTime.Now;
            }
            db.SaveChanges();
        }
    }
}
