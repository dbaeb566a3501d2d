/*
 * Request for IUserService.RejectGroupInvitation, carrying only the UserGroupId of the invitation.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class RejectGroupInvitationRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public int UserGroupId { get; set; }
    }
}
