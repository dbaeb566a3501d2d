/*
 * Request for IUserService.GetGroupStatus, pairing a group id with a user id for one IUserGroup
 * result.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class GetGroupStatusRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public int GroupId { get; set; }
        public int UserId { get; set; }
    }
}
