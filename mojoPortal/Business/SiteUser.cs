/*
 * Looks up one employee's profile in the main database while the control is being built, matching
 * user name, password and PIN against active, login-enabled employees joined to their company. The
 * matched row's columns are copied into the properties, whose backing fields live in the private
 * data region. GetCustomPropertyAsString exposes two of those values under other names.
 * GetRSCompanyConnectionString is a separate lookup that finds a company's connection string from
 * an employee PIN. Both queries use the connection string named ReadyServiceConnectionStringMain.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;

namespace mojoPortal.Business
{
	public class SiteUser : System.Web.UI.UserControl
	{
        #region Properties

        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        public string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string LoginName
        {
            get { return loginName; }
            set { loginName = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string MobilePin
        {
            get { return mobilePin; }
            set { mobilePin = value; }
        }

        public string SSOToken
        {
            get { return ssoToken; }
            set { ssoToken = value; }
        }
        #endregion

        /// <summary>
        /// Every new instance runs a database query through SetSiteUserCredential. When no row
        /// matches, the profile properties keep their defaults: null strings and a UserId of 0.
        /// </summary>
        public SiteUser()
        {
            string username = "sampleuser";
            string password = "<password>";
            string pin = "<pin>";
            SetSiteUserCredential(username, password, pin);

        }
        /// <summary>
        /// The name is lowercased before comparing, so "RegistrationPin" and "REGISTRATIONPIN" both
        /// return MobilePin. "EmployeeId" returns UserId as text, so 42 gives "42". Any other name
        /// returns an empty string, and a null name throws when ToLower is called.
        /// </summary>
        public string GetCustomPropertyAsString(string propertyname)
        {
            if (propertyname.ToLower() == "registrationpin")
                return MobilePin;

            if (propertyname.ToLower() == "employeeid")
                return UserId.ToString();

            return "";
        }

        private void SetSiteUserCredential(string username, string password, string pin)
        {
            // If any of the three values is empty, no query runs and nothing is set. A null value
            // throws at its Length check.
            if (username.Length > 0 && password.Length > 0 && pin.Length > 0)
            {
                string sql = @"SELECT e.EmployeeId,e.FirstName,e.MiddleName,e.LastName,e.Email,e.State,e.UserName,e.Token,e.Password,e.PIN,e.IsActive,e.CompanyId,c.CompanyName FROM rs_tblEmployee e inner join rs_tblCompany c on e.companyid=c.companyid where e.username=@username and e.password=@password and e.pin=@pin and e.isactive=1 and e.enablelogin=1";
                using SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings["ReadyServiceConnectionStringMain"].ToString());
                SqlCommand myCommand = new SqlCommand(sql, myConn);

                SqlParameter param = new SqlParameter();
                param.SqlDbType = System.Data.SqlDbType.NVarChar;
                param.ParameterName = "@username";
                param.Value = username;
                myCommand.Parameters.Add(param);

                param = new SqlParameter();
                param.SqlDbType = System.Data.SqlDbType.NVarChar;
                param.ParameterName = "@password";
                param.Value = password;
                myCommand.Parameters.Add(param);

                param = new SqlParameter();
                param.SqlDbType = System.Data.SqlDbType.NVarChar;
                param.ParameterName = "@pin";
                param.Value = pin;
                myCommand.Parameters.Add(param);

                // The credentials are stored before the query, so they stay set even when no
                // employee matches.
                LoginName = username;
                Password = password;
                MobilePin = pin;



                myConn.Open();
                // With CloseConnection, closing the reader also closes the connection. The using
                // declaration disposes the connection when the method returns.
                SqlDataReader reader = myCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                // Only the first row is read. If several employees match, the others are ignored.
                if (reader.HasRows)
                {
                    reader.Read();
                    Email = reader["Email"].ToString();
                    FirstName = reader["FirstName"].ToString();
                    LastName = reader["LastName"].ToString();
                    // The value goes through a string before conversion. A non-numeric value makes
                    // Convert.ToInt32 throw a FormatException.
                    UserId = Convert.ToInt32(reader["EmployeeId"].ToString());
                    SSOToken = reader["Token"].ToString();
                }
                myConn.Close();
            }

        }
        /// <summary>
        /// Returns "" when no active, login-enabled employee has this PIN. If several employees
        /// share the PIN, the first row's company decides the result.
        /// </summary>
        public string GetRSCompanyConnectionString(string PIN)
        {
            string connstr = "";
            string sql = "select e.companyid, c.connectionstring from rs_tblEmployee e inner join rs_tblcompany c on e.companyid=c.companyid where e.PIN=@pin and e.EnableLogin=1 and e.IsActive=1";

            using SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings["ReadyServiceConnectionStringMain"].ToString());
            SqlCommand myCommand = new SqlCommand(sql, myConn);

            SqlParameter param = new SqlParameter();
            param.SqlDbType = System.Data.SqlDbType.NVarChar;
            param.ParameterName = "@pin";
            param.Value = PIN;
            myCommand.Parameters.Add(param);

            myConn.Open();
            SqlDataReader reader = myCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
            if (reader.HasRows)
            {
                reader.Read();
                connstr = reader["ConnectionString"].ToString();
            }
            myConn.Close();
            return connstr;
        }

        #region private data

        /// <summary>
        /// These fields back the public properties one to one. They start at default values, so a
        /// non-matching lookup leaves them null or 0.
        /// </summary>
        private int userId;
        private string firstName;
        private string lastName;
        private string email;
        private string loginName;
        private string password;
        private string mobilePin;
        private string ssoToken;


        #endregion
    }
}
