/*
 * Hands tests fresh company ids, unique emails, and users and groups made through UserService, so
 * tests sharing one database never see each other's rows.
 */
using System;
using System.Linq;
using System.Threading;
using com.Bliss.Infrastructure;
using com.Bliss.ServiceFacade.User.Request;
using com.Bliss.Services;

namespace BackEnd.Tests
{
    /// <summary>
    /// Makes each test its own company, users and groups through the services, since the
    /// in-memory database lives as long as the test process.
    /// </summary>
    static class Data
    {
        /// <summary>
        /// Incremented atomically so parallel tests get distinct ids; the first id handed out is
        /// 1001.
        /// </summary>
        static int lastCompany = 1000;

        public static int NewCompany()
        {
            return Interlocked.Increment(ref lastCompany);
        }

        public static string NewEmail()
        {
            return Guid.NewGuid().ToString("N") + "@bliss.test";
        }

        /// <summary>
        /// The user comes from validating the SSO token that CreateUser answers with.
        /// </summary>
        public static IUser NewUser(int companyId)
        {
            IUserService service = new UserService();
            string token = service.CreateUser(new CreateUserRequest { CompanyId = companyId, EmailId = NewEmail(), Password = "secret", Name = "Ann" }).Data;
            return service.ValidateUserSsoToken(new ValidateUserSsoTokenRequest { SsoToken = token }).Data;
        }

        public static IGroup NewGroup(IUser creator)
        {
            IUserService service = new UserService();
            string name = Guid.NewGuid().ToString("N");
            Xunit.Assert.False(service.CreateGroup(new CreateGroupRequest { UserId = creator.ID, GroupName = name, Description = "d" }).HasErrors);
            // The group is found by its random name, since the creator may already belong to other
            // groups.
            return service.GetUserGroups(new GetUserGroupsRequest { UserId = creator.ID }).DataCollection.Single(g => g.GroupName == name);
        }
    }
}
