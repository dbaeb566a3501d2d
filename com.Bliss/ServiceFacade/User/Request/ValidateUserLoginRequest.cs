/*
 * Request message holding the email and password a login check needs;
 * UserService.ValidateUserLogin hands both to UserRoot.ValidateUserLogin without trimming or
 * checking them.
 */
using System;
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    public class ValidateUserLoginRequest : com.Bliss.Infrastructure.Messaging.Request
    {
        String _email;
        String _password;

        public String Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public String Password
        {
            get { return _password; }
            set { _password = value; }
        }
    }
}
