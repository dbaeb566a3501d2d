/*
 * Request message with one user ID, which UserService.GetPendingGroupInvitations passes to
 * UserRoot.GetPendingGroupInvitations unchanged.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class GetPendingGroupInvitationsRequest : com.Bliss.Infrastructure.Messaging.Request
    {
        int _userId;
        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
    }
}
