/*
 * Carries the company id that PostService.GetPosts uses to fetch posts through PostRoot.
 */
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.Post.Request
{
    public class GetPostRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public int CompanyId { get; set; }

    }
}
