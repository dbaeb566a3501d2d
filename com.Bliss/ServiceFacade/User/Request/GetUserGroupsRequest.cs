/*
 * Request for IUserService.GetUserGroups, naming the user whose groups are listed.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class GetUserGroupsRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public int UserId { get; set; }
    }
}
