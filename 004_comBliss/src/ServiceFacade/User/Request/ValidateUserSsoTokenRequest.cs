using System;
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class ValidateUserSsoTokenRequest : Request
    {
        String _ssoToken;

        public String SsoToken
        {
            get { return _ssoToken; }
            set { _ssoToken = value; }
        }
    }
}
