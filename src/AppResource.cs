/*
 * Holds fixed status messages shown while the database tables are created or updated.
 */
namespace RMH.APP.Resources
{
    public static class AppResource
    {
        public const string MSG_TABLES_START_CREATE = "Creating the tables...";
        public const string MSG_TABLES_UPDATED_SUCCESSFULLY = "The tables were updated successfully.";
        public const string MSG_TABLES_UPDATED_FAILED = "The tables update failed.";
    }
}
