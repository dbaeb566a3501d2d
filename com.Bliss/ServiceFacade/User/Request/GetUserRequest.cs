/*
 * Request for IUserService.GetUser, carrying the id of the single user returned.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class GetUserRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public int UserID { get; set; }
    }
}
