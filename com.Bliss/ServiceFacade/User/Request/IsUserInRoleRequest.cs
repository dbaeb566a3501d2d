/*
 * Request for IUserService.IsUserInRole, pairing a user id with the role name to test.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class IsUserInRoleRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public int UserId { get; set; }
        public string RoleName { get; set; }
    }
}
