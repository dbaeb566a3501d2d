/*
 * Company id request shared by IUserService.GetUsers and IUserService.GetBotUser.
 */
using com.Bliss.Infrastructure.Messaging;


namespace com.Bliss.ServiceFacade.User.Request
{
    public class GetUsersRequest:com.Bliss.Infrastructure.Messaging.Request
    {
        public int CompanyId { get; set; }
    }
}
