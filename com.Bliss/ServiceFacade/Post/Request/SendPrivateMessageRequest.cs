/*
 * Serializable data contract read by PostService.SendPrivateMessage. That method rejects a blank
 * Message and otherwise passes the sender, optional parent post, optional recipient and text to
 * PostRoot.
 */
using System.Runtime.Serialization;
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.Post.Request
{
     [DataContract]
    public class SendPrivateMessageRequest:com.Bliss.Infrastructure.Messaging.Request
    {
         [DataMember]
         public int FromUserID { get; set; }
         [DataMember]
         public int? ParentPostID { get; set; }
         [DataMember]
         public int? ToUserID { get; set; }
         [DataMember]
         public string Message { get; set; }


    }
}
