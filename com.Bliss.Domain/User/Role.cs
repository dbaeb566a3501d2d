using System.Collections.Generic;
using com.Bliss.Infrastructure;


namespace com.Bliss.Domain.User
{
    /// <summary>
    /// Class that represent role entity
    /// </summary>
    public class Role : IMessage
    {
        /// <summary>
        /// Default constructor
        /// Initializes UserRoles
        /// </summary>
        public Role()
        {
            // Starts empty so code can add roles to a new instance before Entity Framework loads
            // or assigns the collection; it is replaced when lazy loading supplies the related
            // rows.
            UserRoles = new HashSet<UserRole>();
        }

        /// <summary>
        /// Property for the Id field
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Property for the Rolename field
        /// </summary>
        public string RoleName { get; set; }
        /// <summary>
        /// Property for a collection of UserRoles
        /// </summary>
        public virtual ICollection<UserRole> UserRoles { get; set; }
    }
}
