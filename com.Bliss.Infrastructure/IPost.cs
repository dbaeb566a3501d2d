using System;
using System.Collections.Generic;

namespace com.Bliss.Infrastructure
{
    /// <summary>
    /// A post, reply, group post or private message as the services hand it to their callers.
    /// </summary>
    public interface IPost
    {
        int Id { get; }
        int FromId { get; }
        string Message { get; }
        DateTime SendDate { get; }
        int? ParentPostID { get; }
        int? ToID { get; }
        int? GroupId { get; }
        IUser PostedBy { get; }
        ICollection<IPost> Comments { get; set; }
        IPost Parent { get; }
        IUser PostedTo { get; }
    }
}
