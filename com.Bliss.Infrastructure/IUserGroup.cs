using System;

namespace com.Bliss.Infrastructure
{
    /// <summary>
    /// A user's membership of a group, with its Status, as the services hand it to their callers.
    /// </summary>
    public interface IUserGroup
    {
        int Id { get; }
        int GroupId { get; }
        int UserId { get; }
        string Message { get; }
        string Status { get; }
        DateTime? JoinDate { get; }
    }
}
