/*
 * Runs both libraries end to end. UserService and PostService create two users in company 1, a
 * group that Ann creates and Bob joins by accepting an invitation, and a post with one reply, then
 * print the feed, the replies and the members. After that, TdsServer starts on the configured
 * connection string's address. The schema, one company and one employee are loaded through
 * SqlClient, and SiteUtils reads that employee back as the signed-in SiteUser.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using com.Bliss.Infrastructure;
using com.Bliss.ServiceFacade.Post.Request;
using com.Bliss.ServiceFacade.User.Request;
using com.Bliss.Services;
using mojoPortal.Business;
using mojoPortal.Web;
using SqlServer;

namespace Example
{
    /// <summary>
    /// Uses both libraries as their host would: the services on Effort, and SiteUser against the
    /// SQL Server stand-in, as App.config sets them.
    /// </summary>
    class Program
    {
        static void Main()
        {
            IUserService users = new UserService();
            IPostService posts = new PostService();
            IUser ann = NewUser(users, "ann@example.test", "Ann");
            IUser bob = NewUser(users, "bob@example.test", "Bob");

            users.CreateGroup(new CreateGroupRequest { UserId = ann.ID, GroupName = "Team", Description = "Ann's team" });
            // Single holds only because Ann belongs to no other group in this run; a second group
            // would make it throw.
            IGroup team = users.GetUserGroups(new GetUserGroupsRequest { UserId = ann.ID }).DataCollection.Single();
            users.InviteUsersToGroup(new InviteUsersToGroupRequest { GroupId = team.Id, UserIds = new List<int> { bob.ID }, Message = "Join us" });
            IUserGroup invitation = users.GetPendingGroupInvitations(new GetPendingGroupInvitationsRequest { UserId = bob.ID }).DataCollection.Single();
            users.AcceptGroupInvitation(new AcceptGroupInvitationRequest { UserGroupId = invitation.Id });

            posts.Post(new PostRequest { FromUserID = ann.ID, Message = "Hello, everyone!" });
            // At this point the only post in company 1's feed is Ann's, so Single picks it as the
            // parent of Bob's reply.
            IPost hello = posts.GetPosts(new GetPostRequest { CompanyId = ann.CompanyID }).DataCollection.Single();
            posts.Post(new PostRequest { FromUserID = bob.ID, ToPostID = hello.Id, Message = "Hi Ann!" });
            // Bob's post has a ToPostID, and the feed leaves replies out, so this loop prints only
            // Ann's post; the reply is printed by the next loop through GetChildPosts.
            foreach (IPost post in posts.GetPosts(new GetPostRequest { CompanyId = ann.CompanyID }).DataCollection)
                Console.WriteLine("Feed: {0}: {1}", post.PostedBy.Name, post.Message);
            foreach (IPost reply in posts.GetChildPosts(new GetChildPostRequest { ParentId = hello.Id }).DataCollection)
                Console.WriteLine("Reply: {0}: {1}", reply.PostedBy.Name, reply.Message);
            var members = users.GetGroupsUsers(new GetGroupsUsersRequest { GroupId = team.Id }).DataCollection;
            Console.WriteLine("Members of {0}: {1}", team.GroupName, string.Join(", ", members.Select(u => u.Name)));

            string connectionString = ConfigurationManager.ConnectionStrings["ReadyServiceConnectionStringMain"].ConnectionString;
            // Disposing the server at the end of this block also closes its in-memory database, so
            // every SqlClient call has to run inside the block.
            using (new TdsServer(connectionString))
            {
                // The schema must exist before the inserts below, because every run starts from an
                // empty database.
                Execute(connectionString, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "ReadyServiceMain.sql")));
                Execute(connectionString, "insert into rs_tblCompany (CompanyId, CompanyName, ConnectionString) values (@id, @name, @connection)",
                    new SqlParameter("@id", 1), new SqlParameter("@name", "Example Ltd"), new SqlParameter("@connection", "Data Source=example-db;Initial Catalog=Example"));
                Execute(connectionString, "insert into rs_tblEmployee (EmployeeId, CompanyId, FirstName, LastName, Email, UserName, Password, PIN, Token, IsActive, EnableLogin) " +
                    "values (@id, @company, @first, @last, @email, @user, @password, @pin, @token, @active, @login)",
                    new SqlParameter("@id", 7), new SqlParameter("@company", 1), new SqlParameter("@first", "Sam"), new SqlParameter("@last", "Sample"),
                    new SqlParameter("@email", "sam@example.test"), new SqlParameter("@user", "sampleuser"), new SqlParameter("@password", "<password>"),
                    new SqlParameter("@pin", "<pin>"), new SqlParameter("@token", "sso-7"), new SqlParameter("@active", 1), new SqlParameter("@login", 1));

                // Employee 7 is active and login-enabled, which GetCurrentSiteUser needs in order
                // to sign it in; with IsActive or EnableLogin at 0 it would give a user with
                // UserId 0.
                SiteUser user = SiteUtils.GetCurrentSiteUser();
                Console.WriteLine("Signed in: {0} {1} <{2}>, token {3}", user.FirstName, user.LastName, user.Email, user.SSOToken);
                // Given the PIN of an active employee, GetRSCompanyConnectionString answers the
                // stored ConnectionString of that employee's company, here company 1's; an unknown
                // PIN gives an empty string.
                Console.WriteLine("Company database of PIN {0}: {1}", user.MobilePin, user.GetRSCompanyConnectionString(user.MobilePin));
            }
        }

        /// <summary>
        /// CreateUser answers with an SSO token rather than the user, so the new user is fetched by
        /// validating that token.
        /// </summary>
        static IUser NewUser(IUserService users, string email, string name)
        {
            string token = users.CreateUser(new CreateUserRequest { CompanyId = 1, EmailId = email, Password = "secret", Name = name }).Data;
            return users.ValidateUserSsoToken(new ValidateUserSsoTokenRequest { SsoToken = token }).Data;
        }

        /// <summary>
        /// Each statement gets its own connection, opened and closed here, so nothing holds a
        /// connection to the server between calls.
        /// </summary>
        static void Execute(string connectionString, string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
