/*
 * Data-contract result base carrying error messages and a flag; the two properties are set
 * independently.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace com.Bliss.Infrastructure
{
    [DataContract]
    public class Response
    {
        [DataMember]
        public IEnumerable<string> Errors { get;set;}
        [DataMember]
        public bool HasErrors { get; set; }
    }
}
