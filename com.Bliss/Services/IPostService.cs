/*
 * Contract for post operations: fetching posts by company, user, parent post or groups, sending
 * private messages, posting and deleting. Each returns a Response or a typed collection, and
 * PostService reports PostRoot failures through the response's Errors.
 */
using com.Bliss.Infrastructure;
using com.Bliss.ServiceFacade.Post.Request;
using com.Bliss.Services;
 

namespace com.Bliss.Services
{
    public interface IPostService
    {
        TypedCollectionResponse<IPost> GetPosts(GetPostRequest request);
        TypedCollectionResponse<IPost> GetPrivatePosts(GetPrivatePostRequest request);
        TypedCollectionResponse<IPost> GetChildPosts(GetChildPostRequest request);
        Response SendPrivateMessage(SendPrivateMessageRequest request);
        Response Post(PostRequest request);
        Response DeletePost(DeletePostRequest request);
        TypedCollectionResponse<IPost> GetGroupMessages(GetGroupMessageRequest request);

    }


}
