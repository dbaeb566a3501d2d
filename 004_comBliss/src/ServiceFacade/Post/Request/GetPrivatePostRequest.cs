using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.Post.Request
{
    public class GetPrivatePostRequest : Request
    {
        int _userId;
        public int UserID
        {
            get { return _userId; }
            set { _userId = value; }
        }
    }
}
