/*
 * Gives SiteUser tests a SqlClient path to a database. It starts TdsServer on the configured
 * address, runs the schema script, and inserts companies and employees with parameterised SQL.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using SqlServer;

namespace BackEnd.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on the address of ReadyServiceConnectionStringMain and loads
    /// 001's schema through SqlClient, as a host of SiteUser would.
    /// </summary>
    public sealed class ReadyServiceDatabase : IDisposable
    {
        /// <summary>
        /// Both the server's listening address and every connection made here come from this one
        /// string.
        /// </summary>
        readonly string connectionString = ConfigurationManager.ConnectionStrings["ReadyServiceConnectionStringMain"].ConnectionString;
        readonly TdsServer server;

        public ReadyServiceDatabase()
        {
            // The server has to be listening before Execute, because loading the schema already
            // connects through SqlClient.
            server = new TdsServer(connectionString);
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "ReadyServiceMain.sql")));
        }

        public void AddCompany(int id, string connection)
        {
            Execute("insert into rs_tblCompany (CompanyId, CompanyName, ConnectionString) values (@id, @name, @connection)",
                new SqlParameter("@id", id), new SqlParameter("@name", "Company " + id), new SqlParameter("@connection", connection));
        }

        public void AddEmployee(int id, int company, string userName, string password, string pin, int isActive, int enableLogin)
        {
            Execute("insert into rs_tblEmployee (EmployeeId, CompanyId, FirstName, LastName, Email, UserName, Password, PIN, Token, IsActive, EnableLogin) " +
                "values (@id, @company, @first, @last, @email, @user, @password, @pin, @token, @active, @login)",
                new SqlParameter("@id", id), new SqlParameter("@company", company), new SqlParameter("@first", "First" + id),
                new SqlParameter("@last", "Last" + id), new SqlParameter("@email", id + "@company.test"), new SqlParameter("@user", userName),
                new SqlParameter("@password", password), new SqlParameter("@pin", pin), new SqlParameter("@token", "token" + id),
                new SqlParameter("@active", isActive), new SqlParameter("@login", enableLogin));
        }

        /// <summary>
        /// Opens a fresh connection for each statement; the server keeps all data in its one shared
        /// database, not per connection.
        /// </summary>
        void Execute(string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Stopping the server also disposes its in-memory database, so all rows are gone
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            server.Dispose();
        }
    }
}
