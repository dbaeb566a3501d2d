/*
 * Request message pairing an email ID with a group ID; UserService.SearchUsers forwards both
 * unchanged to UserRoot.SearchUsers, in that order.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class SearchUsersRequest : com.Bliss.Infrastructure.Messaging.Request
    {
        string _emailId;
        int  _groupId;

        public string EmailId
        {
            get { return _emailId; }
            set { _emailId = value; }
        }

        public int GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }
    }
}
