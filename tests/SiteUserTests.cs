/*
 * Checks how SiteUser and SiteUtils read employees and companies through TdsServer. One
 * ReadyServiceDatabase is shared by all tests of the class, so rows from other tests stay in place
 * and each test uses its own company and employee ids.
 */
using mojoPortal.Business;
using mojoPortal.Web;
using Xunit;

namespace BackEnd.Tests
{
    public class SiteUserTests : IClassFixture<ReadyServiceDatabase>
    {
        readonly ReadyServiceDatabase database;

        public SiteUserTests(ReadyServiceDatabase database)
        {
            this.database = database;
        }

        [Fact]
        public void GetCurrentSiteUserSignsInTheActiveLoginEnabledEmployee()
        {
            database.AddCompany(1, "Data Source=one");
            database.AddEmployee(1, 1, "sampleuser", "<password>", "<pin>", 0, 1);
            database.AddEmployee(2, 1, "sampleuser", "<password>", "<pin>", 1, 0);
            // Employee 1 is inactive and employee 2 cannot log in, so no one is signed in: the
            // answer is a SiteUser with UserId 0 and no email, not null.
            SiteUser nobody = SiteUtils.GetCurrentSiteUser();
            Assert.Equal(0, nobody.UserId);
            Assert.Null(nobody.Email);

            database.AddEmployee(3, 1, "sampleuser", "<password>", "<pin>", 1, 1);
            SiteUser user = SiteUtils.GetCurrentSiteUser();
            Assert.Equal(new object[] { 3, "First3", "Last3", "3@company.test", "token3" },
                new object[] { user.UserId, user.FirstName, user.LastName, user.Email, user.SSOToken });
        }

        [Fact]
        public void GetRSCompanyConnectionStringAnswersThePinsCompany()
        {
            database.AddCompany(10, "Data Source=ten");
            database.AddCompany(11, "Data Source=eleven");
            database.AddEmployee(10, 10, "ten", "pw", "1010", 1, 1);
            database.AddEmployee(11, 11, "eleven", "pw", "1111", 1, 1);
            database.AddEmployee(12, 10, "twelve", "pw", "1212", 0, 1);
            SiteUser user = SiteUtils.GetCurrentSiteUser();
            // PIN 1111 belongs to employee 11 of company 11, so company 11's string comes back;
            // employee 12 is inactive and 9999 matches no one, and both give an empty string.
            Assert.Equal("Data Source=eleven", user.GetRSCompanyConnectionString("1111"));
            Assert.Equal("", user.GetRSCompanyConnectionString("1212"));
            Assert.Equal("", user.GetRSCompanyConnectionString("9999"));
        }

        [Fact]
        public void GetCustomPropertyAsStringAnswersPinAndIdByNameInAnyCase()
        {
            SiteUser user = SiteUtils.GetCurrentSiteUser();
            user.UserId = 42;
            Assert.Equal("<pin>", user.GetCustomPropertyAsString("RegistrationPin"));
            // Property names match in any case; EmployeeId answers the UserId set just above, and
            // email is not one of the names answered.
            Assert.Equal("42", user.GetCustomPropertyAsString("EMPLOYEEID"));
            Assert.Equal("", user.GetCustomPropertyAsString("email"));
        }
    }
}
