/*
 * Carries a list of group ids that PostService.GetGroupMessages hands unchanged to
 * PostRoot.GetGroupMessages.
 */
using System.Collections.Generic;
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.Post.Request
{
    public class GetGroupMessageRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public List<int> GroupIds { get; set; }
    }
}
