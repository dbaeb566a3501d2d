using System;

namespace com.Bliss.Infrastructure
{
    /// <summary>
    /// A group as the services hand it to their callers.
    /// </summary>
    public interface IGroup
    {
        int Id { get; }
        int CreatorId { get; }
        string GroupName { get; }
        string Description { get; }
        string ImageName { get; }
        DateTime CreatedOn { get; }
    }
}
