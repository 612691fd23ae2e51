/*
 * Runs as a single instance guarded by a named mutex. It creates the shared Log and a Main form
 * whose timer merges periodically, and it logs PC lock, logoff and shutdown through system session
 * events. The form is never shown. Application.Run without a form keeps the message loop going
 * that the timer needs.
 */
using System;
using Microsoft.Win32;
using System.Threading;
using System.Windows.Forms;

using OctopassLogMerge.Forms;
using OctopassLogMerge.Misc;

namespace OctopassLogMerge
{
    static class Program
    {
        private static Log log;
        private static int removeToLock;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            var applicationName = "OctopassLogMerge";

            bool firstFlg;
            // A second launch finds the mutex already owned, closes its handle and exits without
            // logging.
            var mutex = new Mutex(true, applicationName, out firstFlg);
            if (!firstFlg)
            {
                mutex.Close();
                return;
            }

            try
            {
                // はじめて create
                log = new Log();
                // The lock setting is read once at startup, so a registry change takes effect only
                // after a restart.
                removeToLock = Registory.GetRemoveToLock();

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // The form is created but not shown; disposing it at the end also disposes its
                // timer through the components container.
                using (new Main(log))
                {
                    SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);
                    SystemEvents.SessionSwitch += new SessionSwitchEventHandler(SystemEvents_SessionSwitch);
                    Application.Run();
                }
            }
            finally
            {
                // Detached in finally because SystemEvents is static and would otherwise keep
                // references to these handlers.
                SystemEvents.SessionSwitch -= SystemEvents_SessionSwitch;
                SystemEvents.SessionEnding -= SystemEvents_SessionEnding;
                mutex.ReleaseMutex();
                mutex.Close();
            }
        }

        static void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            // PC のロック
            if (e.Reason == SessionSwitchReason.SessionLock)
            {
                // When the registry value equals Lock (1), locks are not logged; other switch
                // reasons, such as unlock, are ignored.
                if (IsRemoveToLock()) { return; }

                log.SessionSessionSwitchLog();
            }
        }

        /// <summary>
        /// windows のシャットダウンやユーザーがログオフした場合にイベントが実行される
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            // Logoff and shutdown are both passed on, and SessionEndingLog picks the event name
            // from the reason.
            log.SessionEndingLog(e.Reason);
        }

        #region private method

        /// <summary>
        /// ロックでの除外リストに入っているか
        /// </summary>
        /// <returns></returns>
        private static bool IsRemoveToLock()
        {
            return removeToLock == (int)Codes.RemoveToLocks.Lock;
        }

        #endregion
    }
}
