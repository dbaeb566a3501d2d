using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class GetGroupsUsersRequest : Request
    {
        int _groupId;

        public int GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }
    }
}
