using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ProdocStart
{
    /// <summary>
    /// Callers must pass a non-null message, since its Length is read first.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// "Turn-Key" logging static member. This enables/disables all logging
        /// </summary>
        public static bool Logging { get; set; }

        /// <summary>
        /// The folder that log() writes into: %PROGRAMDATA%\BelriZa Prodoc
        /// </summary>
        public static string LogFilesPath { get; } = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), @"BelriZa Prodoc");

        /// <summary>
        /// Log files that are collected in %PROGRAMDATA%\TradeWindow Prodoc (generalized name)
        /// </summary>
        /// <param name="message">Content for the Log</param>
        /// <param name="fileName">Optional functional override for the log</param>
        public static void log(string message, bool logRegardless = false, string fileName = "Prodoc Log")
        {
            // bail out immediately if logging static member is false
            if (!logRegardless && !Logging) return;

            // an empty message becomes a separator row for readability.
            if (message.Length == 0) message = new string('-',80);

            // any parallel process will have access to the same now.
            var now = DateTime.Now;

            // generalized location of the log files for now.
            var path = LogFilesPath;

            // does the path exist? You have to specify a full path.
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            // One file per file name and calendar day, with no year, so the same day in a later
            // year appends to the same file, e.g. "Prodoc Log Mar_05.log". MMM follows the current
            // culture.
            var fi = Path.Combine(path, fileName + " " + now.ToString("MMM_dd") + ".log");

            // ok if the file is not there lets make it...
            if (!File.Exists(fi))
            {
                // A failed create is ignored because AppendText below creates a missing file
                // anyway.
                try
                {
                    // Create the file.
                    using (FileStream fs = File.Create(fi))
                    {
                        fs.Close();
                    }
                }
                catch
                {
                }
            }
            try
            {
                // setting the writer object onto the file
                using (StreamWriter sw = File.AppendText(fi))
                {
                    // appending a full on date time with the message directly after...
                    sw.WriteLine(now.ToString("MM/dd HH:mm:ss.fff") + "> " + message);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                // Write failures reach only the console and are never thrown to the caller.
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Event Log function projected into a static method. This will flood the event log for a "busy" server, so use with caution.
        /// </summary>
        public static void EventLog(string message, int refNum)
        {
            // The file copy is always written, even when Logging is off, and before any event log
            // attempt that may fail.
            log(message, true, "Prodoc Log");

            using (EventLog eventLog = new EventLog("Application"))
            {
                try
                {
                    // The source is the executable's name. Registering a new source can need
                    // administrative rights, and any failure here is swallowed.
                    eventLog.Source = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                    eventLog.WriteEntry(message, EventLogEntryType.Error, refNum);
                }
                catch
                {
                }
            }
        }
    } // class Logger

} // namespace ProdocStart
