/*
 * Serializable response that adds a collection payload, fixed at construction, to the inherited
 * error fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace com.Bliss.Infrastructure
{

    [DataContract]
    public class TypedCollectionResponse<T> : Response
    {
        public TypedCollectionResponse(IEnumerable<T> collection)
        {
            // A null collection is accepted and stored unchanged.
            DataCollection = collection;
        }

        [DataMember]
        public IEnumerable<T> DataCollection { get; private set; }
    }
}
