/*
 * Request message holding one post ID, stored in a plain backing field with no validation.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.Post.Request
{
    public class DeletePostRequest : com.Bliss.Infrastructure.Messaging.Request
    {
        int _postId;

        public int PostID
        {
            get { return _postId; }
            set { _postId = value; }
        }
    }
}
