/*
 * Appends one time-stamped line per call to a file in the program's base folder; WriteLog only
 * forwards to WriteLogs, and any write failure is swallowed.
 */
using System;
using System.IO;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// Appends dated lines to the program's log file, log.txt beside the program.
    /// </summary>
    public static class SysLogServer
    {
        private static readonly object logLock = new object();

        public static void WriteLog(string message)
        {
            WriteLogs(message);
        }

        public static void WriteLogs(string message)
        {
            try
            {
                lock (logLock)
                {
                    // The lock stops two threads of this process from interleaving lines; other
                    // processes are not covered.
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
