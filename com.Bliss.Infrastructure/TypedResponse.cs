/*
 * Response that adds one payload value, set only through the constructor.
 */
namespace com.Bliss.Infrastructure
{
    public class TypedResponse<T> : Response
    {
        public TypedResponse(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }
    }
}
