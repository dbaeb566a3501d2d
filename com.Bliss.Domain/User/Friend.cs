/*
 * Holds one friendship record between the user in MyId and the one in FriendId. It carries a
 * message, a status flag, an optional friendship date, an image name, and virtual navigation
 * properties that Entity Framework can load lazily.
 */
using System;
using System.Collections.Generic;
using com.Bliss.Infrastructure;

namespace com.Bliss.Domain.User
{
    public class Friend : IFriend, IMessage
    {
        public int Id { get; set; }
        public int MyId { get; set; }
        public int FriendId { get; set; }
        public string Message { get; set; }
        public bool FriendStatus { get; set; }
        public DateTime? FriendShipDate { get; set; }
        public string ImageName { get; set; }

        public virtual User WhichFriend { get; set; }
        public virtual ICollection<Friend> Friends { get; set; }
    }
}
