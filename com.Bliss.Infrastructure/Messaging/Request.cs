/*
 * Empty abstract base that concrete requests derive from to implement IRequest.
 */
namespace com.Bliss.Infrastructure.Messaging
{
    public abstract class Request : IRequest
    {
    }
}
