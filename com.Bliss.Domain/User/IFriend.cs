/*
 * Exposes a friendship between users MyId and FriendId through read-only properties.
 */
using System;

namespace com.Bliss.Domain.User
{
    /// <summary>
    /// A friendship between two users.
    /// </summary>
    public interface IFriend
    {
        int Id { get; }
        int MyId { get; }
        int FriendId { get; }
        string Message { get; }
        bool FriendStatus { get; }
        /// <summary>
        /// Nullable, so a friendship may carry no date.
        /// </summary>
        DateTime? FriendShipDate { get; }
        string ImageName { get; }
    }
}
