/*
 * Request message naming one group by ID, which UserService.GetGroupsUsers passes to
 * UserRoot.GetGroupsUsers.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class GetGroupsUsersRequest : com.Bliss.Infrastructure.Messaging.Request
    {
        int _groupId;

        public int GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }
    }
}
