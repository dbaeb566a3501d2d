using System;
using com.Bliss.Infrastructure;

namespace com.Bliss.Domain.User
{
    /// <summary>
    /// Class that represent UserGroup entity
    /// </summary>
    public class UserGroup : IUserGroup,IMessage
    {
        /// <summary>
        /// Property for the Id field
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Property for the GroupId field
        /// </summary>
        public int GroupId { get; set; }
        /// <summary>
        /// Property for the UserId field
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// Property for the Message field
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Property for the Status field
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Property for the JoinDate field
        /// </summary>
        public DateTime? JoinDate { get; set; }
       /// <summary>
        /// Property for the Group field
       /// </summary>
        public virtual Group Group { get; set; }
        /// <summary>
        /// Property for the User Field
        /// </summary>
        public virtual User User { get; set; }
    }
}
