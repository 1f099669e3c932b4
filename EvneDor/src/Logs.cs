/*
 * Appends timestamped lines to per-day log files in a Log folder under the application base
 * directory. ErrorLog does all the writing under one shared lock, so lines from different threads
 * don't interleave. WorkLog reuses it with another file prefix, and TestLog discards its message.
 */
using System;
using System.IO;

namespace EvneDor
{
    public class Logs
    {
        /// <summary>
        /// Set by the static constructor; ErrorLog returns without writing while it is null.
        /// </summary>
        private static string PATH;
        private static object write_lock;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ErrorLog(string msg, string logFile = "Log_")
        {
            if (write_lock == null)
            {
                write_lock = new object();
            }
            if (PATH == null)
            {
                return;
            }
            {
                lock (write_lock)
                {
                    Directory.CreateDirectory(PATH);
                    // The name holds only the day of month, so a message on the 7th goes to
                    // Log_7.txt, or Work_7.txt, and is appended to whatever that file already
                    // contains.
                    using (StreamWriter txtfile = new StreamWriter(Path.Combine(PATH, logFile + DateTime.Today.Day + ".txt"), true))
                    {
                        try
                        {
                            txtfile.WriteLine("[" + DateTime.Now + "] " + msg);
                            txtfile.Close();
                        }
                        catch
                        {
                            txtfile.Close();
                        }
                    }
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WorkLog(string msg, string logFile = "Work_")
        {
            ErrorLog(msg, logFile);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void TestLog(string msg, string logFile = "Test_") { }

        static Logs()
        {
            PATH = AppDomain.CurrentDomain.BaseDirectory + "Log";
            write_lock = new object();
        }
    }
}
