/*
 * Request message with one token string, which UserService.ValidateUserSsoToken passes to the
 * single-argument UserRoot.ValidateUserLogin.
 */
using System;
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class ValidateUserSsoTokenRequest : com.Bliss.Infrastructure.Messaging.Request
    {
        String _ssoToken;

        public String SsoToken
        {
            get { return _ssoToken; }
            set { _ssoToken = value; }
        }
    }
}
