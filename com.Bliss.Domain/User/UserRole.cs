using com.Bliss.Infrastructure;


namespace com.Bliss.Domain.User
{
    /// <summary>
    /// Class that represent userRole entity
    /// </summary>
    public class UserRole : IUserRole, IMessage
    {
        /// <summary>
        /// Property for the Id field
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Property for the RoleId field
        /// </summary>
        public int RoleId { get; set; }
        /// <summary>
        /// Property for the UserId field
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// Property for the Role field
        /// </summary>
        public virtual Role Role { get; set; }
        /// <summary>
        /// Property for the User field
        /// </summary>
        public virtual User User { get; set; }
    }
}
