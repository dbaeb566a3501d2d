/*
 * Serializable data contract read by PostService.Post. That method rejects a blank Message and
 * otherwise passes the sender, optional target post, message and optional group id to
 * PostRoot.Post.
 */
using System.Runtime.Serialization;
using com.Bliss.Infrastructure.Messaging;


namespace com.Bliss.ServiceFacade.Post.Request
{
     [DataContract]
    public class PostRequest:com.Bliss.Infrastructure.Messaging.Request
    {
         [DataMember]
         public int FromUserID { get; set; }
         [DataMember]
         public int? ToPostID { get; set; }
         [DataMember]
         public string Message { get; set; }
         [DataMember]
         public int? GroupId { get; set; }
    }
}
