namespace RMH.RMS.AddOn
{
    using System.Collections.Generic;

    public class AppDb
    {
        public string Name { get; set; }

        public string AppVersion { get; set; }

        // Each script may run again on a database that has its table.
        public IEnumerable<AppDbAction> GetActionList_Install()
        {
            yield return new AppDbAction { Command = "IF OBJECT_ID('DbVersion') IS NULL CREATE TABLE DbVersion (AppName nvarchar(50) PRIMARY KEY, Version nvarchar(20))" };
        }

        public class AppDbAction
        {
            public string Command { get; set; }
        }
    }
}
