/*
 * Writes log lines to a file. Logger looks up whatever ILogger is registered in ServiceProvider
 * and forwards each message or exception text to it, and TraceLogger is one such ILogger that
 * appends timestamped lines.
 */
namespace RetailHero.POS.Core.Shared.Service.Logging
{
    using System;
    using System.IO;

    using RetailHero.POS.Core.Shared.Services;

    public interface ILogger
    {
        void WriteMessage(string message);
    }

    // Appends each message, with the time, to fileName in folder under the common application data.
    public class TraceLogger : ILogger
    {
        private readonly string path;

        public TraceLogger(string fileName, string folder)
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), folder);
            // CreateDirectory does nothing when the folder already exists, so building a second
            // logger for it is harmless.
            Directory.CreateDirectory(dir);
            path = Path.Combine(dir, fileName);
        }

        public void WriteMessage(string message)
        {
            File.AppendAllText(path, DateTime.Now + " " + message + Environment.NewLine);
        }
    }

    public static class Logger
    {
        /// <summary>
        /// An ILogger must be registered before the first call, or the lookup throws.
        /// </summary>
        public static void WriteMessage(string message)
        {
            ((ILogger)ServiceProvider.Instance.GetService(typeof(ILogger))).WriteMessage(message);
        }

        public static void WriteException(Exception ex)
        {
            // Exception.ToString includes the type, message and stack trace.
            WriteMessage(ex.ToString());
        }
    }
}
