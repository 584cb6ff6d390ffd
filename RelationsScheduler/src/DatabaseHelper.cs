/*
 * Looks up a single column of a user record in the Users table, by numeric id or by username. Each
 * of the three static methods builds a one-parameter query, runs it through the connector's
 * DatabaseContext, and reads a column from the first returned row. They share no state, and each
 * returns an empty string when no row matches.
 */
using System;

namespace RelationsScheduler
{
    class DatabaseHelper
    {
        public static string GetUserEmailById(int userID)
        {
            string email = "";
            string query = "SELECT * FROM Users WHERE Id = ?";
            System.Data.DataTable dt;

            ZalvoviaConnector.Classes.Parameters parameters = new ZalvoviaConnector.Classes.Parameters();
            parameters.Add(new ZalvoviaConnector.Classes.Parameter("@UserId", System.Data.DbType.Int32, userID));

            dt = ZalvoviaConnector.Classes.DatabaseContext.ExecuteQueryDT(query, parameters);

            if (dt.Rows.Count > 0)
            {
                // Only the first row is read; a database null here becomes an empty string through
                // ToString.
                email = dt.Rows[0]["Email"].ToString();
            }


            return email;
        }

        /// <summary>
        /// If several users share the same username, the first returned row wins, and the query
        /// sets no order.
        /// </summary>
        public static string GetUserEmailByUserName(string userName)
        {
            string email = "";
            string query = "SELECT * FROM Users WHERE Username = ?";
            System.Data.DataTable dt;

            ZalvoviaConnector.Classes.Parameters parameters = new ZalvoviaConnector.Classes.Parameters();
            parameters.Add(new ZalvoviaConnector.Classes.Parameter("@Name", System.Data.DbType.String, userName));

            dt = ZalvoviaConnector.Classes.DatabaseContext.ExecuteQueryDT(query, parameters);

            if (dt.Rows.Count > 0)
            {
                email = dt.Rows[0]["Email"].ToString();
            }


            return email;
        }

        public static string GetUserNameById(int userID)
        {
            string UserName = "";
            string query = "SELECT * FROM Users WHERE Id = ?";
            System.Data.DataTable dt;

            ZalvoviaConnector.Classes.Parameters parameters = new ZalvoviaConnector.Classes.Parameters();
            parameters.Add(new ZalvoviaConnector.Classes.Parameter("@UserId", System.Data.DbType.Int32, userID));

            dt = ZalvoviaConnector.Classes.DatabaseContext.ExecuteQueryDT(query, parameters);

            if (dt.Rows.Count > 0)
            {
                // Same lookup as GetUserEmailById, but reads the UserName column instead of Email.
                UserName = dt.Rows[0]["UserName"].ToString();
            }


            return UserName;
        }
    }
}
