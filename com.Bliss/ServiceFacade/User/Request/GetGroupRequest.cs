/*
 * Request for IUserService.GetGroup, naming the single group to fetch by id.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class GetGroupRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public int GroupId { get; set; }
    }
}
