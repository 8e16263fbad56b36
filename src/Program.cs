/*
 * Installs the application's database tables by running every install action against a SQL Server
 * database and then recording the application version. Main registers a file logger, then takes
 * the connection string from the first argument or from configuration. WriteMessage and
 * WriteException send output to both the log and the console. The scripts and the version write
 * share one transaction, which is committed only after all of them succeed. The exit code is 0 on
 * success and 1 if logging cannot be set up or any step throws.
 */
namespace RMH.APP.ForceInstallTables
{
    using System;
    using System.Data.SqlClient;
    using System.IO;
    using System.Reflection;

    using RMH.APP.Admin.Core;
    using RMH.APP.Resources;
    using RMH.POP.BO;
    using RMH.RMSPOP.Common;

    using RetailHero.POS.Core.Shared.Service.Logging;
    using RetailHero.POS.Core.Shared.Services;

    internal static class Program
    {
        private static int Main(string[] args)
        {
            try 
            {
                // If the logger cannot be registered, the run stops with exit code 1 before the
                // database is touched.
                if (!RegisterLog())
                {
                    return 1;
                }

                string connStr = string.Empty;

                if (args.Length > 0)
                {
                    connStr = args[0];    
                }

                // A missing, empty or whitespace-only argument falls back to the connection string
                // from the modified configuration.
                if (string.IsNullOrWhiteSpace(connStr))
                {
                    var config = ConfigurationManagement.Read(null, rrappConfigurationType.Modified);
                    connStr = config.Database.ConnectionString;
                }

                WriteMessage(AppResource.MSG_TABLES_START_CREATE);


                using (SqlConnection cn = new SqlConnection(connStr))
                {
                    cn.Open();

                    // Raises the database compatibility level to 90 only when it is lower. This
                    // runs before BeginTransaction, so it is not part of the later commit.
                    SqlCommand cmd = new SqlCommand(@"DECLARE @dbname nvarchar(128) SELECT @dbname = db_name() if (SELECT compatibility_level FROM sys.databases WHERE [name] = @dbname) < 90 EXEC sp_dbcmptlevel @dbname, 90", cn);
                    cmd.ExecuteNonQuery();
                    SqlTransaction tr = cn.BeginTransaction();

                    var clientDb = BusinessRule.DbAdm;
                    var da = new DataAccess(cn.ConnectionString);
                    // Prints one dot for each executed action. The first script that throws skips
                    // both the version write and Commit.
                    foreach (var act in clientDb.GetActionList_Install())
                    {
                        DbAction.ExecuteScript(act.Command, tr);
                        Console.Write(".");
                    }

                    Console.WriteLine();
                    da.SetCurrentDbVersion(clientDb, clientDb.AppVersion, tr);
                    tr.Commit();
                }
                
                WriteMessage(AppResource.MSG_TABLES_UPDATED_SUCCESSFULLY);
                return 0;
            }
            catch (Exception ex)
            {
                WriteException(ex);
                WriteMessage(AppResource.MSG_TABLES_UPDATED_FAILED);
            }

            return 1;
        }

        private static bool RegisterLog()
        {
            try
            {
                var loc = Assembly.GetExecutingAssembly().Location;
                var dirName = new DirectoryInfo(Path.GetDirectoryName(loc)).Name;
                // Any folder other than these two names maps to "RMH Store Manager". For example,
                // a folder named Tools gives the log path "RMH Store Manager\Force Install
                // Tables".
                if (!"RMH POS".Equals(dirName)
                    && !"RMH Store Manager".Equals(dirName))
                    dirName = "RMH Store Manager";

                // A logger that is already registered is kept.
                if (!ServiceProvider.Instance.IsRegistered(typeof(ILogger)))
                {
                    var logger = new TraceLogger("Force.Install.Tables.log", string.Format("{0}\\Force Install Tables", dirName));
                    ServiceProvider.Instance.RegisterService(typeof(ILogger), logger);
                }

                return true;
            }
            catch (Exception)
            {}

            // Any failure while resolving the folder or creating the logger ends up here as false.
            return false;
        }

        private static void WriteMessage(string message)
        {
            Logger.WriteMessage(message);
            Console.WriteLine(message);
        }

        private static void WriteException(Exception ex)
        {
            Logger.WriteException(ex);
            Console.WriteLine(ex);
        }
    }
}
