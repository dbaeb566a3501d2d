using System;
using System.Collections.Generic;
using com.Bliss.Infrastructure;

namespace com.Bliss.Domain.User
{
    /// <summary>
    /// Class that represent group entity
    /// </summary>
    public class Group : IGroup, IMessage
    {
        /// <summary>
        /// Default constructor
        /// Initializes UserGroups
        /// </summary>
        public Group()
        {
            // Starts empty so members can be added to a new group before it is saved.
            UserGroups = new HashSet<UserGroup>();
        }

        /// <summary>
        /// Property for the Id field
        /// </summary>
        public int  Id { get; set; }
        /// <summary>
        /// Property for the CreatorId field with the id of the user who created the group
        /// </summary>
        public int CreatorId { get; set; }
        /// <summary>
        /// Property for the GroupName field
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// Property for the Description field
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Property for the group ImageName field
        /// </summary>
        public string ImageName { get; set; }
        /// <summary>
        /// Property for the CreationDate field
        /// </summary>
        public DateTime CreatedOn { get; set; }
        /// <summary>
        /// Property for the collection of UserGroup
        /// </summary>
        public virtual ICollection<UserGroup> UserGroups { get; set; }
    }
}
