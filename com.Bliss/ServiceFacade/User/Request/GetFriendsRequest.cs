/*
 * Request for IUserService.GetFriends, carrying both a user id and a company id.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class GetFriendsRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public int UserID { get; set; }
        public int CompanyId { get; set; }
    }
}
