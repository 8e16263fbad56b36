/*
 * Runs one SQL script as a non-query command on the given transaction's connection.
 */
namespace RMH.RMSPOP.Common
{
    using System.Data.SqlClient;

    public static class DbAction
    {
        public static void ExecuteScript(string script, SqlTransaction tr)
        {
            new SqlCommand(script, tr.Connection, tr).ExecuteNonQuery();
        }
    }
}
