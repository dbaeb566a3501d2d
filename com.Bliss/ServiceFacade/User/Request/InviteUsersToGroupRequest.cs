/*
 * Request for IUserService.InviteUsersToGroup, carrying a list of user ids, one shared message and
 * the target group id.
 */
using System.Collections.Generic;
using com.Bliss.Infrastructure.Messaging;


namespace com.Bliss.ServiceFacade.User.Request
{
    public class InviteUsersToGroupRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public List<int> UserIds { get; set; }
        public string Message { get; set; }
        public int GroupId { get; set; }
       
    }
}
