/*
 * Checks DatabaseHelper's user lookups against the database named by the Relations connection
 * string. It covers the empty result for unknown users and the exception raised when the database
 * can't be reached. Each lookup test inserts its own uniquely named user, so runs do not collide.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RelationsScheduler;
using System;
using System.Configuration;
using System.Data.Odbc;
using System.IO;

namespace Backend.Tests
{
    [TestClass]
    public class RelationsSchedulerTests
    {
        /// <summary>
        /// Puts a user of a new name in the Users table and returns its Id.
        /// </summary>
        private static int AddUser(string userName, string email)
        {
            using (OdbcConnection connection = new OdbcConnection(ConfigurationManager.ConnectionStrings["Relations"].ConnectionString))
            using (OdbcCommand command = new OdbcCommand("INSERT INTO Users (Username, Email) VALUES (?, ?)", connection))
            {
                // ODBC placeholders are positional, so these parameter names are ignored and the
                // order of the two calls must match the column order.
                command.Parameters.AddWithValue("@Name", userName);
                command.Parameters.AddWithValue("@Email", email);
                connection.Open();
                command.ExecuteNonQuery();
                // Reuses the still-open connection because LAST_INSERT_ID reports the id generated
                // on that same connection.
                command.CommandText = "SELECT LAST_INSERT_ID()";
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        [TestMethod]
        public void LooksUsersUpByIdAndName()
        {
            // "user" plus 12 hex digits of a new Guid, e.g. user3f2a9c0b1d4e, so the name is new
            // on each run.
            string userName = "user" + Guid.NewGuid().ToString("N").Substring(0, 12);
            int userID = AddUser(userName, userName + "@relations.example");

            Assert.AreEqual(userName, DatabaseHelper.GetUserNameById(userID));
            Assert.AreEqual(userName + "@relations.example", DatabaseHelper.GetUserEmailById(userID));
            Assert.AreEqual(userName + "@relations.example", DatabaseHelper.GetUserEmailByUserName(userName));
        }

        [TestMethod]
        public void UnknownUserGivesEmptyText()
        {
            // Relies on no user having Id -1 and on the generated name not existing.
            Assert.AreEqual("", DatabaseHelper.GetUserNameById(-1));
            Assert.AreEqual("", DatabaseHelper.GetUserEmailById(-1));
            Assert.AreEqual("", DatabaseHelper.GetUserEmailByUserName("no such user " + Guid.NewGuid()));
        }

        [TestMethod]
        public void DatabaseOutOfReachRaisesTheConnectorsError()
        {
            // A second domain reads a config whose connection string names a port nothing listens on.
            string config = Path.GetTempFileName();
            // A domain's configuration file is fixed when the domain is created, so the altered
            // copy goes to a new domain. The copy has Port=3306 replaced by Port=1, which only
            // changes anything if the connection string contains that exact text.
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("Port=3306", "Port=1"));
            AppDomain domain = AppDomain.CreateDomain("unreachable", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });

            try
            {
                // DoCallBack runs the static LookUpFirstUser inside the other domain, and the
                // exception coming back must be exactly System.Exception, not a subclass.
                Exception ex = Assert.ThrowsExactly<Exception>(() => domain.DoCallBack(LookUpFirstUser));
                StringAssert.StartsWith(ex.Message, "Error occurred while communicating with database: ");
            }
            finally
            {
                // Unloads the domain before deleting the file it was configured from.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        private static void LookUpFirstUser()
        {
            DatabaseHelper.GetUserEmailById(1);
        }
    }
}
