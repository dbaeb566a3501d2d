/*
 * Implements IPostService as a thin layer over PostRoot. Every method builds a fresh PostRoot,
 * forwards request fields to it and wraps the outcome in a response object. Exceptions thrown by
 * the PostRoot calls are caught and turned into a response with HasErrors set and the exception
 * message as its single error. Send and post first reject messages that are null, empty or
 * whitespace, without creating a PostRoot. No fields are kept, so calls are independent and can
 * come in any order.
 */
using System;
using com.Bliss.Domain.Post;
using com.Bliss.Infrastructure;
using com.Bliss.ServiceFacade.Post.Request;



namespace com.Bliss.Services
{
    public class PostService : IPostService
    {
       

        /// <summary>
        /// Returns posts for request.CompanyId. On failure the response is built from null plus the
        /// error text, so callers must check HasErrors before reading items.
        /// </summary>
        public TypedCollectionResponse<IPost> GetPosts(GetPostRequest request)
        {
            // Created outside the try, so an exception from the constructor reaches the caller
            // instead of becoming an error response.
            var postRoot = new PostRoot();
            try
            {
                var posts = postRoot.GetPosts(request.CompanyId);
                return new TypedCollectionResponse<IPost>(posts);
            }
            catch (Exception ex)
            {
                // Constructed with null rather than an empty list, so only HasErrors and Errors
                // describe the failure.
                var response = new TypedCollectionResponse<IPost>(null);
                response.HasErrors = true;
                response.Errors = new[] { ex.Message };
                return response;
            }
        }

        /// <summary>
        /// Fetches private posts for request.UserID through PostRoot, using the same error wrapping
        /// as GetPosts.
        /// </summary>
        public TypedCollectionResponse<IPost> GetPrivatePosts(GetPrivatePostRequest request)
        {
            var postRoot = new PostRoot();
            try
            {
                var posts = postRoot.GetPrivatePosts(request.UserID);
                return new TypedCollectionResponse<IPost>(posts);
            }
            catch (Exception ex)
            {
                var response = new TypedCollectionResponse<IPost>(null);
                response.HasErrors = true;
                response.Errors = new[] { ex.Message };
                return response;
            }
        }

        /// <summary>
        /// Passes request.ParentId to PostRoot.GetChildPosts, using the same error wrapping as
        /// GetPosts.
        /// </summary>
        public TypedCollectionResponse<IPost> GetChildPosts(GetChildPostRequest request)
        {
            var postRoot = new PostRoot();
            try
            {
                var posts = postRoot.GetChildPosts(request.ParentId);
                return new TypedCollectionResponse<IPost>(posts);
            }
            catch (Exception ex)
            {
                var response = new TypedCollectionResponse<IPost>(null);
                response.HasErrors = true;
                response.Errors = new[] { ex.Message };
                return response;
            }
        }

        /// <summary>
        /// Validates the message text before any PostRoot work, then sends it. Success returns a
        /// new Response, so the response object created first is only returned with errors.
        /// </summary>
        public Response SendPrivateMessage(SendPrivateMessageRequest request)
        {
            var response = new Response();
            // Null, empty and whitespace-only text such as "  " fails here and no PostRoot is
            // created. The other fields are not checked, so a null ToUserID or ParentPostID passes
            // through unchanged.
            if (string.IsNullOrWhiteSpace(request.Message))
            {
                response.HasErrors = true;
                response.Errors = new[] { "Oops! Can't send empty message." };
                return response;
            }
            var postRoot = new PostRoot();
            try
            {
                // Argument order is sender, parent post, recipient, text; both nullable ids are
                // forwarded as they are.
                postRoot.SendPrivateMessage(request.FromUserID, request.ParentPostID, request.ToUserID, request.Message);
                return new Response();
            }
            catch (Exception ex)
            {
                // The exception message becomes the only error string the caller sees.
                response.HasErrors = true;
                response.Errors = new[] { ex.Message };
                return response;
            }
        }

        /// <summary>
        /// Follows the same validate-then-forward flow as SendPrivateMessage, but targets a post
        /// and an optional group.
        /// </summary>
        public Response Post(PostRequest request)
        {
            var response = new Response();
            // Whitespace-only messages are rejected with their own error text before any PostRoot
            // is created.
            if (string.IsNullOrWhiteSpace(request.Message))
            {
                response.HasErrors = true;
                response.Errors = new[] { "Oops! Can't post empty message." };
                return response;
            }
            var postRoot = new PostRoot();
            try
            {
                // Here the message comes before GroupId, whereas SendPrivateMessage passes the
                // text last, so keep the argument order in mind when editing.
                postRoot.Post(request.FromUserID, request.ToPostID, request.Message,request.GroupId);
                return new Response();
            }
            catch (Exception ex)
            {
                response.HasErrors = true;
                response.Errors = new[] { ex.Message };
                return response;
            }
        }

        /// <summary>
        /// Deletes by request.PostID with no precheck; any PostRoot failure comes back as an error
        /// response.
        /// </summary>
        public Response DeletePost(DeletePostRequest request)
        {
            var response = new Response();

            var postRoot = new PostRoot();
            try
            {
                postRoot.DeletePost(request.PostID);
                return new Response();
            }
            catch (Exception ex)
            {
                response.HasErrors = true;
                response.Errors = new[] { ex.Message };
                return response;
            }
        }

        /// <summary>
        /// Passes the whole GroupIds list to PostRoot in a single call. A null or empty list is
        /// forwarded unchecked, and PostRoot's handling of it decides the outcome.
        /// </summary>
        public TypedCollectionResponse<IPost> GetGroupMessages(GetGroupMessageRequest request)
        {
            var postRoot = new PostRoot();
            try
            {
                var posts = postRoot.GetGroupMessages(request.GroupIds);
                return new TypedCollectionResponse<IPost>(posts);
            }
            catch (Exception ex)
            {
                var response = new TypedCollectionResponse<IPost>(null);
                response.HasErrors = true;
                response.Errors = new[] { ex.Message };
                return response;
            }
        }
    }

}
