namespace com.Bliss.Infrastructure
{
    /// <summary>
    /// Marks a message the services hand to their callers.
    /// </summary>
    public interface IMessage
    {
    }
}
