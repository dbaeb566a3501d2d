using System;
using System.Collections.Generic;
using com.Bliss.Infrastructure;
using com.Bliss.Domain.Post;

namespace com.Bliss.Domain.User
{
    /// <summary>
    /// Class that represent the user entity
    /// </summary>
    public class User : IUser, IMessage
    {
        /// <summary>
        /// Default constructor
        /// Initialize the UserGroups and UserRoles collections
        /// </summary>
        public User()
        {

            // Starts the group and role collections empty so a new user can be given memberships
            // before it is saved. Posts, PostsTo and Friends are not initialized and stay null
            // until Entity Framework loads them.
            UserGroups = new HashSet<UserGroup>();
            UserRoles = new HashSet<UserRole>();
        }

        #region Properties

        /// <summary>
        /// Property for the ID field
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Property for the CompanyID field
        /// </summary>
        public int CompanyID { get; set; }
        /// <summary>
        /// Property for the Email field
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Property for the Password field
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Property for the User name or display name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Property for the Country field
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// Property for the RegisterDate field
        /// </summary>
        public DateTime RegisterDate { get; set; }
        /// <summary>
        /// Property for the LastLogin field
        /// </summary>
        public DateTime? LastLogin { get; set; }
        /// <summary>
        /// Property of the Description field
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Property with the profile image
        /// </summary>
        public string ImageName { get; set; }
        /// <summary>
        /// Property for the Token field (Token to validate the registration)
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Property for the IsBot field (is robot or similar, used to automate tests, for example)
        /// </summary>
        public bool IsBot { get; set; }
        /// <summary>
        /// Property for the collection of UserGroups
        /// </summary>
        public virtual ICollection<UserGroup> UserGroups { get; set; }
        /// <summary>
        /// Property for the collection of UserRoles
        /// </summary>
        public virtual ICollection<UserRole> UserRoles { get; set; }
        /// <summary>
        /// Property for the collection of Posts (normal posts)
        /// </summary>
        public virtual ICollection<Post.Post> Posts { get; set; }
        /// <summary>
        /// Property for the collection of Posts (posts send to this user)
        /// </summary>
        public virtual ICollection<Post.Post> PostsTo { get; set; }
        /// <summary>
        /// Property for the collection of Friends (friends that he/she invited)
        /// </summary>
        public virtual ICollection<Friend> Friends { get; set; }

        #endregion
    }
}
