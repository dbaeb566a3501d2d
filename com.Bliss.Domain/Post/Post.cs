using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using com.Bliss.Infrastructure;
using com.Bliss.Domain.User;

namespace com.Bliss.Domain.Post
{
    /// <summary>
    /// Represent a post. Could be a normal post or a post that is a answer on another post (ParentPostID != null) or a private post to a user (ToID != null)
    /// </summary>
    [DataContract()]
    public class Post : IPost, IMessage
    {
        /// <summary>
        /// Property for the Id field
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Property for the FromId field
        /// </summary>
        public int FromId { get; set; }
        /// <summary>
        /// Property for the Message field
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Property for the Senddate field
        /// </summary>
        public DateTime SendDate { get; set; }
        /// <summary>
        /// Property for the ParentPostId field. This could be a NULL
        /// </summary>
        public int? ParentPostID { get; set; }
        /// <summary>
        /// Property for the ToId field. This could be a NULL
        /// </summary>
        public int? ToID { get; set; }
        /// <summary>
        /// Property for the GroupId field. This could be a NULL
        /// </summary>
        public int? GroupId { get; set; }
        /// <summary>
        /// Property for the User (PostedByUser) field 
        /// </summary>
        public virtual User.User PostedByUser { get; set; }
        /// <summary>
        /// Property for the User (ToID) field 
        /// </summary>
        public virtual User.User PostedToUser { get; set; }
        /// <summary>
        /// Property for a collection of Post (comments on this post) 
        /// </summary>
        public virtual ICollection<Post> PostComments { get; set; }
        /// <summary>
        /// Property for the User (ParentPostID) field 
        /// </summary>
        public virtual Post ParentPost { get; set; }
        /// <summary>
        /// Property to get the IUser interface from the User who posted the post.
        /// </summary>
        public virtual IUser PostedBy
        {
            // Returns the same object as PostedByUser, so it is null until that navigation
            // property is loaded.
            get
            {
                return this.PostedByUser;
            }
        }
        /// <summary>
        /// Property to deal with a collection of IPost, instead of Post. Used to support 
        /// the IPost interface
        /// </summary>
        ICollection<IPost> IPost.Comments
        {
            get
            {
                // Builds a new list on every read, so adding to or removing from the returned
                // collection does not change PostComments; use the setter or PostComments instead.
                List<IPost> l = new List<IPost>();
                // Throws if PostComments is null, which can happen on a new Post because no
                // constructor initializes it.
                foreach (Post p in PostComments)
                {
                    l.Add(p);
                }

                return l;

            }
            set
            {
                // Every item must be a concrete Post or the cast throws InvalidCastException; the
                // setter replaces the whole collection, it does not merge.
                List<Post> l = new List<Post>();
                foreach (IPost p in value)
                {
                    l.Add((Post)p);
                }
                PostComments = l;
            }
        }
        /// <summary>
        /// Property for the parent post (IPost interface)
        /// </summary>
        IPost IPost.Parent
        {
            // Null for a top-level post, that is, when ParentPostID is null.
            get { return this.ParentPost; }
        }
        /// <summary>
        /// Property for the target user (IPost interface) to who is the post sent
        /// </summary>
        IUser IPost.PostedTo
        {
            // Null unless ToID is set and the user is loaded.
            get { return this.PostedToUser; }
        }
    }

}
