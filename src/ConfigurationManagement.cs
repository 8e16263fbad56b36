/*
 * Loads settings by deserializing an XML file into rrappConfiguration, whose Database element
 * carries the connection string.
 */
namespace RMH.APP.Admin.Core
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    public enum rrappConfigurationType
    {
        Modified
    }

    public class DatabaseConfiguration
    {
        public string ConnectionString { get; set; }
    }

    public class rrappConfiguration
    {
        public DatabaseConfiguration Database { get; set; }
    }

    public static class ConfigurationManagement
    {
        // A null path reads the settings file that ships beside the program.
        public static rrappConfiguration Read(string path, rrappConfigurationType type)
        {
            // File.OpenRead throws if the file is missing, and the using block closes the stream
            // whether or not deserialization succeeds.
            using (var stream = File.OpenRead(path ?? Path.Combine(AppContext.BaseDirectory, "rrappConfiguration.xml")))
            {
                return (rrappConfiguration)new XmlSerializer(typeof(rrappConfiguration)).Deserialize(stream);
            }
        }
    }
}
