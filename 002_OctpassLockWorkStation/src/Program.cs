/*
 * Runs as a single instance that, when the registry enables locking, runs a message loop for a
 * Waiting form until the process ends. A second instance or a disabled setting exits at once with
 * code 0, and any exception sets code -1.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using OctpassLockWorkStation.Codes;

namespace OctpassLockWorkStation
{
    class Program
    {
        static void Main(String[] args)
        {
            Mutex mutex = new Mutex(false, "OctpassLockWorkStation");
            // Zero timeout: if another instance already holds the named mutex, exit immediately.
            if (!mutex.WaitOne(0, false))
            {
                Environment.ExitCode = 0;
                return;
            }
            try
            {
                if (!IsWatchReady())
                {
                    Environment.ExitCode = 0;
                    return;
                }

                // Application.Run with no form keeps the message loop alive so the form's timer
                // and session messages are processed; the form is created but never shown.
                using(var frm = new Waiting())
                    Application.Run();

                Environment.ExitCode = 0;
            }
            catch
            {
                Environment.ExitCode = -1;
            }
            mutex.ReleaseMutex();
        }

        private static bool IsWatchReady()
        {
            int remove = Registory.GetRemoveToLock();
            if (remove == (int)RemoveToLocks.Lock) return true;
            return false;
        }
    }
}
