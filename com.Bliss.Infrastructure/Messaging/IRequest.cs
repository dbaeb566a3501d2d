namespace com.Bliss.Infrastructure.Messaging
{
    /// <summary>
    /// Marks a request message handed to a service.
    /// </summary>
    public interface IRequest
    {
    }
}
