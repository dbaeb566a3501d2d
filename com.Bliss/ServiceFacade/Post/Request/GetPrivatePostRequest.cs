/*
 * Request message that holds a single user ID; the property stores any integer, zero included,
 * without checks.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.Post.Request
{
    public class GetPrivatePostRequest : com.Bliss.Infrastructure.Messaging.Request
    {
        int _userId;
        public int UserID
        {
            get { return _userId; }
            set { _userId = value; }
        }
    }
}
