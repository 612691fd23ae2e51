/*
 * Runs the Waiting type through Host.Run against a folder whose registry state is set by
 * Host.Registry. Its error output is then searched for an ExitWindowsEx call to tell whether a
 * sign-out was attempted.
 */
using System.Diagnostics;
using System.IO;
using OctpassSignoutWorkStation;
using Xunit;

namespace Security.Tests
{
    public class SignoutWorkStationTests
    {
        [Fact]
        public void SignsOutWithForceWhenTheCardIsAway()
        {
            var dir = Host.NewFolder();
            Host.Registry(dir);

            var err = Host.Run(typeof(Waiting), dir, "ExitWindowsEx(", 20000, out _);

            // EWX_FORCE is 4.
            Assert.Contains("ExitWindowsEx(4, 0)", err);
        }

        [Theory]
        [InlineData("SafetyLogin", "1")]
        [InlineData("device01", "AAAAAAIAAA==")]
        [InlineData("OCTPASSMaint", null)]
        public void DoesNotSignOutWhenKeptFromIt(string name, string value)
        {
            var dir = Host.NewFolder();
            Host.Registry(dir, name, value);
            Process maint = null;
            // A null value selects the process case: a copy of /bin/sleep named OCTPASSMaint runs
            // for 30 seconds, so a process of that name is live during the run.
            if (value == null)
            {
                File.Copy("/bin/sleep", Path.Combine(dir, name));
                maint = Process.Start(Path.Combine(dir, name), "30");
            }

            try
            {
                var err = Host.Run(typeof(Waiting), dir, null, 5000, out int? exitCode);

                // After 5000 ms Waiting is expected to have no exit code yet and to have made no
                // sign-out call.
                Assert.Null(exitCode);
                Assert.DoesNotContain("ExitWindowsEx(", err);
            }
            finally
            {
                // The sleep process is killed even when an assertion fails, so it does not outlive
                // the test.
                if (maint != null)
                {
                    maint.Kill();
                }
            }
        }

        [Fact]
        public void ExitsAtOnceWithoutRemoveToLock()
        {
            var dir = Host.NewFolder();
            Host.Registry(dir, "RemoveToLock", "0");

            Host.Run(typeof(Waiting), dir, null, 20000, out int? exitCode);

            // RemoveToLock 0 makes Waiting exit with code 0 within the 20000 ms limit.
            Assert.Equal(0, exitCode);
        }
    }
}
