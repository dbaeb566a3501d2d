/*
 * Carries the parent post id that PostService.GetChildPosts passes to PostRoot.GetChildPosts.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.Post.Request
{
    public class GetChildPostRequest : com.Bliss.Infrastructure.Messaging.Request
    {
        public int ParentId { get; set; }
    }
}
