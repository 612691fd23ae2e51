/*
 * Exercises log merging, in which monthly .dll files in the log folder are folded into a CSV for
 * the same month. When logserver.csv names a server root, the records are also copied to a CSV
 * there. The source is deleted only after every target has received it. Tests seed a source with
 * Source and drive merges through Main's timer tick, Log.Merge or Program's session handlers
 * (reached by reflection). They then read the results back in Shift-JIS through Read.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using OctopassLogMerge.Forms;
using OctopassLogMerge.Misc;
using Xunit;

namespace Security.Tests
{
    public class LogMergeTests
    {
        /// <summary>
        /// One comma-separated record ending in CRLF. Tests compare whole file text against it, so
        /// two merges of it are expected to give Line + Line.
        /// </summary>
        const string Line = "2026/12/01 09:00:00,user,自動ロック,,PC,\r\n";

        /// <summary>
        /// Gets a fresh folder from Host.NewFolder, creates the log folder (the write needs it),
        /// then writes Line as the month's .dll source. Returns the fresh folder, which tests use
        /// as a parent for a server root.
        /// </summary>
        static string Source(string month)
        {
            var dir = Host.NewFolder();
            Directory.CreateDirectory(Host.LogFolder);
            File.WriteAllText(Path.Combine(Host.LogFolder, month + ".dll"), Line, Host.Sjis);
            return dir;
        }

        static string Read(string path)
        {
            // Files are written and read as Shift-JIS, so the Japanese event names compare equal.
            return File.ReadAllText(path, Host.Sjis);
        }

        [Fact]
        public void TimerMergesEveryTenSecondsIntoReadOnlyCsv()
        {
            Source("202612");
            using (var main = new Main(new Log()))
            {
                // The timer is reached through its private field. Enabled with a 10000 ms interval
                // means a merge every ten seconds.
                var tmr = Host.Field<Timer>(main, "tmr");
                Assert.True(tmr.Enabled);
                Assert.Equal(10000, tmr.Interval);

                // The tick handler is called directly rather than waiting for the timer, so the
                // merge finishes before the form is disposed.
                typeof(Main).GetMethod("tmr_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { tmr, EventArgs.Empty });
            }

            var csv = Path.Combine(Host.LogFolder, "202612.csv");
            Assert.Equal(Line, Read(csv));
            // The merged CSV is left read-only for everyone, and its .dll source is gone.
            Assert.Equal("-r--r--r--", Host.Mode(csv));
            Assert.False(File.Exists(Path.Combine(Host.LogFolder, "202612.dll")));
        }

        [Fact]
        public void AppendsToBothCsvsOverReadOnlyOnes()
        {
            var dir = Source("202611");
            var root = Path.Combine(dir, "server");
            Directory.CreateDirectory(root);
            // The server root is the first of three comma fields. The path is built by plain
            // concatenation, which relies on Host.LogFolder ending with a separator.
            File.WriteAllText(Host.LogFolder + "logserver.csv", root + ",,\r\n", Host.Sjis);
            var log = new Log();

            // The first merge consumes the source. A second source for the same month is then
            // written and merged into the same files.
            Assert.Equal(Log.MergeResult.Success, log.Merge());
            File.WriteAllText(Path.Combine(Host.LogFolder, "202611.dll"), Line, Host.Sjis);
            log.Merge();

            // On the server, the CSV sits under a folder named after this machine. Both copies
            // hold two records, so a merge appends even though the server copy is read-only
            // between merges.
            var server = Path.Combine(root, Environment.MachineName, "202611.csv");
            Assert.Equal(Line + Line, Read(server));
            Assert.Equal("-r--r--r--", Host.Mode(server));
            Assert.Equal(Line + Line, Read(Path.Combine(Host.LogFolder, "202611.csv")));
            Assert.False(File.Exists(Path.Combine(Host.LogFolder, "202611.dll")));
            // With no .dll left, a further merge reports NonTargetFile.
            Assert.Equal(Log.MergeResult.NonTargetFile, log.Merge());
        }

        [Fact]
        public void KeepsTheSourcesWhileTheServerRootIsMissing()
        {
            var dir = Source("202611");
            File.WriteAllText(Host.LogFolder + "logserver.csv", Path.Combine(dir, "missing") + ",,\r\n", Host.Sjis);
            var log = new Log();

            // Both merges run while the root is missing. The local CSV ends with a single record,
            // the kept source is not appended twice, and the root is not created.
            log.Merge();
            log.Merge();

            Assert.Equal(Line, Read(Path.Combine(Host.LogFolder, "202611.csv")));
            Assert.True(File.Exists(Path.Combine(Host.LogFolder, "202611.dll")));
            Assert.False(Directory.Exists(Path.Combine(dir, "missing")));

            // The root appears later, with the settings file unchanged.
            Directory.CreateDirectory(Path.Combine(dir, "missing"));
            // With the root now present, the same Log copies to the server on its next merge,
            // leaves the local CSV at one record and deletes the source.
            log.Merge();

            Assert.Equal(Line, Read(Path.Combine(dir, "missing", Environment.MachineName, "202611.csv")));
            Assert.Equal(Line, Read(Path.Combine(Host.LogFolder, "202611.csv")));
            Assert.False(File.Exists(Path.Combine(Host.LogFolder, "202611.dll")));
        }

        /// <summary>
        /// RemoveToLock 0 logs a lock event before the logoff and shutdown events; RemoveToLock 1
        /// logs only those two.
        /// </summary>
        [Theory]
        [InlineData(0, "ロック")]
        [InlineData(1, null)]
        public void SessionLockIsLoggedUnlessRemoveToLock(int removeToLock, string eventName)
        {
            // No log folder yet: the first event makes it.
            Host.NewFolder();
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ZenveTo\おくとパス"))
            {
                key.SetValue("RemoveToLock", removeToLock);
            }
            var program = typeof(Log).Assembly.GetType("OctopassLogMerge.Program");
            // Program's static log and removeToLock fields are set by reflection, so the handlers
            // below use this Log and the registry value just written.
            program.GetField("log", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Log());
            program.GetField("removeToLock", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Registory.GetRemoveToLock());

            // Handlers get a null sender: one session lock, then a logoff and a system-shutdown
            // session ending, in that order.
            program.GetMethod("SystemEvents_SessionSwitch", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { null, new SessionSwitchEventArgs(SessionSwitchReason.SessionLock) });
            var sessionEnding = program.GetMethod("SystemEvents_SessionEnding", BindingFlags.NonPublic | BindingFlags.Static);
            sessionEnding.Invoke(null, new object[] { null, new SessionEndingEventArgs(SessionEndReasons.Logoff) });
            sessionEnding.Invoke(null, new object[] { null, new SessionEndingEventArgs(SessionEndReasons.SystemShutdown) });

            // The events land in the current month's CSV, and the third field of each record is
            // the event name.
            var csv = Read(Path.Combine(Host.LogFolder, DateTime.Now.ToString("yyyyMM") + ".csv")).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            var events = Array.ConvertAll(csv, line => line.Split(',')[2]);
            var expected = eventName == null ? new[] { "ログオフ", "シャットダウン" } : new[] { eventName, "ログオフ", "シャットダウン" };
            Assert.Equal(expected, events);
            // The logoff record, second to last, carries the user and machine names and ends with
            // two empty fields after the machine name.
            Assert.EndsWith("," + Environment.UserName + ",ログオフ,," + Environment.MachineName + ",,", csv[csv.Length - 2]);
        }
    }
}
