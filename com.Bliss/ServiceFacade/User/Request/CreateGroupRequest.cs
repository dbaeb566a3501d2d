/*
 * Request for IUserService.CreateGroup, carrying a user id plus the new group's name, description
 * and image string.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class CreateGroupRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public int UserId { get; set; }
        public string GroupName { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }

        
    }
}
