/*
 * Decides whether the workstation should be locked and, when it should, writes a log line and then
 * calls LockWorkStation.
 */
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using OctpassLockWorkStation.Codes;

namespace OctpassLockWorkStation
{
    class Watch
    {
        [DllImport("user32.dll", EntryPoint = "LockWorkStation")]
        static extern bool LockWorkStation();

        private const string logPath = @"C:\ZenveTo\おくとパス\LOG\";
        /// <summary>
        /// While this file exists, automatic locking is suspended without any change to the
        /// registry.
        /// </summary>
        private const string waitFile = @"C:\ZenveTo\おくとパス\LOG\wait.txt";

        public void WorkStationLock()
        {
            if (IsLockWorkStationAble())
            {
                // The log line is written before the lock call, and only when every condition has
                // passed.
                LogWriter.AutoLockLog();
                LockWorkStation();
            }
        }

        /// <summary>
        /// Locking requires RemoveToLock set to Lock, an existing log folder, no wait.txt, and a
        /// device01 value whose bytes at indices 1 to 15 match a fixed pattern. Index 0 is never
        /// checked, and a missing value or any failed check returns false.
        /// </summary>
        private bool IsLockWorkStationAble()
        {
            bool retVal = false;

            int remove = Registory.GetRemoveToLock();
            if (remove == (int)RemoveToLocks.Lock && Directory.Exists(logPath) && !File.Exists(waitFile))
            {
                var deviceVals = Registory.GetDevice01();

                if (deviceVals != null)
                {
                    retVal =
                        deviceVals[1] == 0 &&
                        deviceVals[2] == 0 &&
                        deviceVals[3] == 0 &&
                        deviceVals[4] == 2 &&
                        deviceVals[5] == 0 &&
                        deviceVals[6] == 0 &&
                        deviceVals[7] == 0 &&
                        deviceVals[8] == 0 &&
                        deviceVals[9] == 0 &&
                        deviceVals[10] == 0 &&
                        deviceVals[11] == 0 &&
                        deviceVals[12] == 0 &&
                        deviceVals[13] == 0 &&
                        deviceVals[14] == 0 &&
                        deviceVals[15] == 0;
                }
                deviceVals = null;
            }
            return retVal;
        }
    }
}
