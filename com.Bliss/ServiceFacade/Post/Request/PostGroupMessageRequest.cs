/*
 * Holds a sender id, an optional parent post id, a target group id and message text for a group
 * message; ParentPostID may be null.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.Post.Request
{
    public class PostGroupMessageRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public int FromUserID { get; set; }
        public int? ParentPostID { get; set; }
        public int GroupID { get; set; }
        public string Message { get; set; }

    }
}
