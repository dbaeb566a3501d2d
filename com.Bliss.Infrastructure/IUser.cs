using System;

namespace com.Bliss.Infrastructure
{
    /// <summary>
    /// A user as the services hand it to their callers.
    /// </summary>
    public interface IUser
    {
        int ID { get; }
        int CompanyID { get; }
        string Email { get; }
        string Password { get; }
        string Name { get; }
        string Country { get; }
        DateTime RegisterDate { get; }
        DateTime? LastLogin { get; }
        string Description { get; }
        string ImageName { get; }
        string Token { get; }
        bool IsBot { get; }
    }
}
