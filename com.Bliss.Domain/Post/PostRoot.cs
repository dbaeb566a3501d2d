using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace com.Bliss.Domain.Post
{
    /// <summary>
    /// Class that represent the root of the Posts (aggregate root).
    /// </summary>
    public class PostRoot
    {

        /// <summary>
        /// Shared by the read methods, so the queries they return run lazily against this context
        /// and stay valid only while it is alive.
        /// </summary>
        private PostDbContext _context;

        /// <summary>
        /// Default constructor. necessary to initialize the _context field
        /// </summary>
        public PostRoot()
        {
            _context = new PostDbContext();
        }

        /// <summary>
        /// Return a collection (IEnumerable) of Posts that will end up in the feed of posts 
        /// </summary>
        /// <param name="companyId">CompanyId necessary to know the User (whom have Companyid) that have posted</param>
        /// <returns>A IEnumerabla of Posts</returns>
        public IEnumerable<Post> GetPosts(int companyId)
        {
            // The company feed keeps only top-level posts: no replies, no private messages and no
            // group posts. The query runs when the caller enumerates the result.
            var posts = _context.Posts.Where(p => p.PostedByUser.CompanyID == companyId && p.ParentPostID == null && p.ToID == null && p.GroupId == null);
            return posts.AsEnumerable<Post>();
        }


        /// <summary>
        /// Used to return the private messages that belong to a user
        /// </summary>
        /// <param name="userId">Id of the user for whom we want the private messages</param>
        /// <returns>A collection of messages</returns>
        public IEnumerable<Post> GetPrivatePosts(int userId)
        {
            // A user sees the conversations they sent or received; only thread starters are
            // returned, and replies come through GetChildPosts.
            var posts = _context.Posts.Where(p => p.ParentPostID == null && p.ToID != null && (p.ToID == userId || p.FromId == userId));
            return posts.AsEnumerable<Post>();
        }


        /// <summary>
        /// Return the child post of a parent post. So the answer will end up in the target feed.
        /// Meaning that a child post will appear with no parent post.
        /// </summary>
        /// <param name="parentID">The id of the parent post</param>
        /// <returns>The collection of Post with the ParentPostID as the parentID</returns>
        public IEnumerable<Post> GetChildPosts(int parentID)
        {
            // Returns only direct replies; replies to a reply are not included.
            var posts = _context.Posts.Where(p => p.ParentPostID == parentID);
            return posts.AsEnumerable<Post>();
        }



        /// <summary>
        /// Sends a private message to the target user
        /// </summary>
        /// <param name="fromUserID">From user id. Who sent the message</param>
        /// <param name="parentPostID">Parent post id. If null it's a new message and it will get the target user id.
        /// Otherwise it will look for the target user id by the parentposti id</param>
        /// <param name="toUserID">Target user id. Only used if the parent post id is null</param>
        /// <param name="Message">The message to be sent</param>
        public void SendPrivateMessage(int fromUserID, int? parentPostID, int? toUserID, string Message)
        {
            //Create a new instance of the context
            using PostDbContext context = new PostDbContext();
            // Uses its own context, so this write does not share tracked entities with the read queries.
            Post p = new Post();

            //Checks if it is an answer on an existing post (parentpostid)
            if (parentPostID != null)
            {
                int? toUser;

                /*Retrieve the parent post or the parent post of that parent post
                 * Because we could get a post that is a comment on another post. And if we
                 * get the comment we have to get the parentpost of that post 
                 */
                var latestPost = context.Posts.Where(o => o.ParentPostID == parentPostID || o.Id == parentPostID).OrderByDescending(o => o.SendDate).FirstOrDefault();

                //Verify if we found a post
                if (latestPost == null)
                {
                    // With no match the message is addressed to its own sender.
                    toUser = fromUserID; //We didn't find it, that means that is the fromUserId that is the owner of the post
                }
                else
                {
                    // When the latest post is the sender's own, the answer goes to whom it was sent.
                    toUser = latestPost.FromId == fromUserID ? latestPost.ToID : latestPost.FromId;
                }

                //Save the post
                p.FromId = fromUserID;
                // Keeps the parent id as given, so the reply stays in that thread even when the
                // addressee comes from a later reply.
                p.ParentPostID = parentPostID;
                p.Message = Message;
                p.ToID = toUser;
                p.SendDate = DateTime.Now;

            }
            else //New private post
            {
                p.FromId = fromUserID;
                // toUserID may be null here; the row then has no ToID and GetPrivatePosts will not
                // list it.
                p.ToID = toUserID;
                p.Message = Message;
                p.SendDate = DateTime.Now;
            }

            //Saves changes
            context.Posts.Add(p);
            // A failed save throws and nothing is stored; no retry is attempted.
            context.SaveChanges();

        }



        /// <summary>
        /// Method that saves the post on the database. It always saves a new post o a child post (parentpostid)
        /// </summary>
        /// <param name="fromUserID">The from user id, who post</param>
        /// <param name="parentPostID">The parent post id or null if it is a new post</param>
        /// <param name="Message">The message that is beign posted</param>
        /// <param name="groupId">Id of the group in which the post is being made</param>
        public void Post(int fromUserID, int? parentPostID, string Message, int? groupId)
        {
            using PostDbContext context = new PostDbContext();
            // ToID is never set, so these posts never show up as private messages.
            Post p = new Post();

            if (parentPostID != null)
            {
                p.FromId = fromUserID;
                p.ParentPostID = parentPostID;
                p.Message = Message;
                p.SendDate = DateTime.Now;
                // Both branches set the same fields except ParentPostID; with a null groupId the
                // post goes to the company feed.
                p.GroupId = groupId;
            }
            else
            {
                p.FromId = fromUserID;
                p.Message = Message;
                p.SendDate = DateTime.Now;
                p.GroupId = groupId;
            }

            context.Posts.Add(p);
            context.SaveChanges();

        }

        /// <summary>
        /// Deletes a post and its children
        /// </summary>
        /// <param name="postID">The post id</param>
        public void DeletePost(int postID)
        {
            using PostDbContext context = new PostDbContext();
            // Loads the post and its replies, then the replies of each reply at every depth.
            var postsToDelete = context.Posts.Where(p => p.Id == postID || p.ParentPostID == postID).ToList();
            for (int i = 0; i < postsToDelete.Count; i++)
            {
                int id = postsToDelete[i].Id;
                if (id != postID)
                    postsToDelete.AddRange(context.Posts.Where(p => p.ParentPostID == id));
            }

            // Removing the post and its replies in one SaveChanges is needed because the parent
            // key does not cascade on delete.
            postsToDelete.ForEach(p =>
               context.Posts.Remove(p)
               );

            // If postID does not match any row, nothing is deleted and no error is raised.
            context.SaveChanges();

        }

        /// <summary>
        /// Used to return group messages
        /// </summary>
        /// <param name="groupIds">Ids of the groups for which we want the messages</param>
        /// <returns>A collection of messages</returns>
        public IEnumerable<Post> GetGroupMessages(List<int> groupIds)
        {
            // Contains becomes an SQL IN clause, and an empty list returns no rows. The cast to
            // int only affects how the query is translated, since the query runs on the database.
            var posts = _context.Posts.Where(p => p.ParentPostID == null && p.ToID == null && groupIds.Contains((int)p.GroupId));
            return posts.AsEnumerable<Post>();
        }
    }
}
