using System;
using System.IO;
using System.Windows.Forms;

namespace Lorvator.WizTeach.Logging
{
    /// <summary>
    /// Writes WizTeach's log files in CommonApplicationData\Lorvator\WizTeach\Logs
    /// </summary>
    public static class Trace
    {
        private static string logFileName = "";
        private static readonly object logLock = new object();

        public static string LogFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Lorvator\WizTeach\Logs"); }
        }

        /// <summary>
        /// Starts a new log file holding the header, and keeps only the newest pKeep logs
        /// </summary>
        public static void CreateLogFileName(string pHeader, int pKeep)
        {
            lock (logLock)
            {
                Directory.CreateDirectory(LogFolder);
                // The timestamp sorts as text in time order. Seven fraction digits keep names
                // distinct for starts within the same second.
                logFileName = Path.Combine(LogFolder, "WizTeach_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fffffff") + ".log");
                File.WriteAllText(logFileName, pHeader + Environment.NewLine);

                // Lists the new file too, so pKeep counts it.
                string[] logs = Directory.GetFiles(LogFolder, "WizTeach_*.log");
                Array.Sort(logs);
                // Deletes the oldest Length - pKeep files. A pKeep at or above the count deletes
                // none, and pKeep 0 also deletes the file just written.
                for (int i = 0; i < logs.Length - pKeep; i++)
                {
                    try
                    {
                        // A log that is in use is left for a later run. Other exceptions
                        // propagate.
                        File.Delete(logs[i]);
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        public static void WriteLine(string pLine)
        {
            lock (logLock)
            {
                if (logFileName == "")
                {
                    // The lock is re-entrant, so calling this from inside it cannot deadlock.
                    // Without a prior call, all old logs are kept.
                    CreateLogFileName("Lorvator WizTeach", int.MaxValue);
                }
                File.AppendAllText(logFileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + pLine + Environment.NewLine);
            }
        }

        public static void WriteLine(string pDisplay, string pLog, bool pShow)
        {
            // pLog goes to the file before the modal box blocks. pDisplay is shown only when pShow
            // is true.
            WriteLine(pLog);
            if (pShow)
            {
                MessageBox.Show(pDisplay, "Lorvator WizTeach");
            }
        }
    }
}
