using System;
using System.Configuration;
using System.Data;
using System.Data.Odbc;

namespace ZalvoviaConnector.Classes
{
    /// <summary>
    /// Runs queries against the database named by the "Relations" connection string of the
    /// calling program's App.config, over ODBC.
    /// </summary>
    public static class DatabaseContext
    {
        /// <summary>
        /// Execute a query that returns a result set
        /// </summary>
        /// <param name="query">Raw SQL Query with ? Parameter Replacement Characters</param>
        /// <param name="parameters">Parameters bound to the ? characters in their order</param>
        public static DataTable ExecuteQueryDT(string query, Parameters parameters)
        {
            try
            {
                using (OdbcConnection connection = new OdbcConnection(ConfigurationManager.ConnectionStrings["Relations"].ConnectionString))
                using (OdbcCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = query;

                    //Setup parameters, bound by position
                    if (parameters != null)
                    {
                        foreach (Parameter parameter in parameters)
                        {
                            OdbcParameter dbParam = cmd.CreateParameter();
                            dbParam.ParameterName = parameter.Name;
                            dbParam.Value = parameter.Value;
                            dbParam.Direction = parameter.Direction;
                            dbParam.DbType = parameter.Type;

                            if (parameter.Size != 0)
                            {
                                dbParam.Size = parameter.Size;
                            }

                            cmd.Parameters.Add(dbParam);
                        }
                    }

                    DataTable results = new DataTable();
                    new OdbcDataAdapter(cmd).Fill(results);

                    return results;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error occurred while communicating with database: " + ex.Message);
            }
        }
    }
}
