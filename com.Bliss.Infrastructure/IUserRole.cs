namespace com.Bliss.Infrastructure
{
    /// <summary>
    /// A role given to a user.
    /// </summary>
    public interface IUserRole
    {
        int Id { get; }
        int RoleId { get; }
        int UserId { get; }
    }
}
