/*
 * Data contract carrying a new user's registration details, with every property marked DataMember
 * so that all of them are serialized with the message. The class stores values as given and checks
 * nothing. UserService.CreateUser rejects a zero CompanyId or a blank email, name or password;
 * country, description and image name pass through unchecked.
 */
using System.Runtime.Serialization;
using com.Bliss.Infrastructure.Messaging;

namespace com.Bliss.ServiceFacade.User.Request
{
    [DataContract]
    public class CreateUserRequest : com.Bliss.Infrastructure.Messaging.Request
    {
        int _companyId;
        string _email;
        string _password;
        string _name;
        string _country;
        string _description;
        string _imageName;

        [DataMember]
        public int CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }

        /// <summary>
        /// Serialized under the property name EmailId, even though the backing field is _email.
        /// </summary>
        [DataMember]
        public string EmailId
        {
            get { return _email; }
            set { _email = value; }
        }

        [DataMember]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataMember]
        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [DataMember]
        public string ImageName
        {
            get { return _imageName; }
            set { _imageName = value; }
        }
    }
}
