/*
 * Starts the Waiting program as a separate mono process with a fresh copy of the registry seed,
 * then checks its standard error for call names, whether it exited, and which files it left in the
 * log folder. One test instead builds Waiting in process and sends window messages to its WndProc
 * by reflection to check the poll timer.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OctpassLockWorkStation;
using Xunit;

namespace Security.Tests
{
    public class LockWorkStationTests
    {
        [Fact]
        public void LocksAndLogsWhenTheCardIsAway()
        {
            var dir = Host.NewFolder();
            Host.Registry(dir);
            Directory.CreateDirectory(Host.LogFolder);

            // Run returns as soon as the lock call appears on standard error, or after 20 seconds.
            var err = Host.Run(typeof(Waiting), dir, "LockWorkStation()", 20000, out _);

            Assert.Contains("WTSRegisterSessionNotification(", err);
            Assert.Contains("LockWorkStation()", err);
            // The log is the month's file, named as yyyyMM followed by .dll, and it is read as
            // Shift_JIS.
            var log = File.ReadAllText(Path.Combine(Host.LogFolder, DateTime.Now.ToString("yyyyMM") + ".dll"), Host.Sjis);
            // The record holds the user, the 自動ロック action, an empty field and the machine name,
            // separated by commas.
            Assert.Contains("," + Environment.UserName + ",自動ロック,," + Environment.MachineName + ",", log);
        }

        /// <summary>
        /// Each row is one condition that keeps the program from locking: a registry value set as
        /// given, or, when value is null, an empty wait.txt in the log folder.
        /// </summary>
        [Theory]
        [InlineData("SafetyLogin", "1")]
        [InlineData("device01", "AAAAAAEAAAAAAAAAAAAAAA==")]
        [InlineData("wait.txt", null)]
        public void DoesNotLockWhenKeptFromIt(string name, string value)
        {
            var dir = Host.NewFolder();
            Host.Registry(dir, name, value);
            Directory.CreateDirectory(Host.LogFolder);
            if (value == null)
            {
                File.WriteAllText(Host.LogFolder + name, "");
            }

            var err = Host.Run(typeof(Waiting), dir, null, 5000, out int? exitCode);

            // A null exit code means the program was still running after 5 seconds and Run ended
            // it, so it kept waiting instead of exiting.
            Assert.Null(exitCode);
            Assert.Contains("WTSRegisterSessionNotification(", err);
            Assert.DoesNotContain("LockWorkStation()", err);
            // No lock means no log line is written, so the folder holds no log file; in the
            // wait.txt row that file is created before the run, outside the log folder, because
            // LogFolder ends in a backslash.
            Assert.Empty(Directory.GetFiles(Host.LogFolder));
        }

        [Fact]
        public void ExitsAtOnceWithoutRemoveToLock()
        {
            var dir = Host.NewFolder();
            Host.Registry(dir, "RemoveToLock", "0");

            var err = Host.Run(typeof(Waiting), dir, null, 20000, out int? exitCode);

            // With RemoveToLock set to 0, the program exits with code 0 before it registers for
            // session notifications.
            Assert.Equal(0, exitCode);
            Assert.DoesNotContain("WTSRegisterSessionNotification(", err);
        }

        [Fact]
        public void SessionLockStopsThePollAndUnlockRestartsIt()
        {
            using (var waiting = new Waiting())
            {
                // Reading Handle below creates the window, and the timer is already running once
                // the form is constructed.
                var tmr = Host.Field<Timer>(waiting, "tmr");
                var wndProc = typeof(Waiting).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.True(tmr.Enabled);

                // Two messages with the same number differ only in wParam: 0x7 stops tmr, and 0x8
                // starts it again.
                wndProc.Invoke(waiting, new object[] { Message.Create(waiting.Handle, 0x02b1, (IntPtr)0x7, IntPtr.Zero) });
                Assert.False(tmr.Enabled);

                wndProc.Invoke(waiting, new object[] { Message.Create(waiting.Handle, 0x02b1, (IntPtr)0x8, IntPtr.Zero) });
                Assert.True(tmr.Enabled);
            }
        }
    }
}
