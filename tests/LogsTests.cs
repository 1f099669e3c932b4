/*
 * Checks that Logs.WorkLog and Logs.ErrorLog append lines to daily files under the app base
 * directory's Log folder. The files are named Work_ and Log_ followed by the day of the month, and
 * each line is a bracketed prefix followed by the text. A GUID mark picks this run's line out of
 * earlier ones.
 */
using System;
using System.IO;
using Xunit;

namespace EvneDor.Tests
{
    public class LogsTests
    {
        [Fact]
        public void WorkAndErrorLinesLandInTheDaysFiles()
        {
            string mark = Guid.NewGuid().ToString();
            Logs.WorkLog("work " + mark);
            Logs.ErrorLog("error " + mark);
            string folder = Path.Combine(AppContext.BaseDirectory, "Log");
            string day = DateTime.Today.Day + ".txt";
            Assert.Matches(@"^\[.+\] work " + mark + "$", Array.Find(File.ReadAllLines(Path.Combine(folder, "Work_" + day)), l => l.Contains(mark)));
            Assert.Matches(@"^\[.+\] error " + mark + "$", Array.Find(File.ReadAllLines(Path.Combine(folder, "Log_" + day)), l => l.Contains(mark)));
        }
    }
}
