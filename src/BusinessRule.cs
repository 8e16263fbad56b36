/*
 * Names the client database to install and records its version: SetCurrentDbVersion writes a
 * DbVersion row for the database name inside the caller's transaction.
 */
namespace RMH.POP.BO
{
    using System.Data.SqlClient;

    using RMH.RMS.AddOn;

    public static class BusinessRule
    {
        // The client database that this tool installs.
        public static readonly AppDb DbAdm = new AppDb { Name = "DbAdm", AppVersion = "1.0" };
    }

    public class DataAccess
    {
        // Unused: an open connection's string has no password.
        public DataAccess(string connectionString)
        {
        }

        public void SetCurrentDbVersion(AppDb db, string version, SqlTransaction tr)
        {
            // Deleting before inserting leaves one row per name, so a rerun overwrites the version
            // instead of breaking the AppName primary key.
            var cmd = new SqlCommand("DELETE DbVersion WHERE AppName = @AppName INSERT DbVersion VALUES (@AppName, @Version)", tr.Connection, tr);
            cmd.Parameters.AddWithValue("@AppName", db.Name);
            cmd.Parameters.AddWithValue("@Version", version);
            cmd.ExecuteNonQuery();
        }
    }
}
