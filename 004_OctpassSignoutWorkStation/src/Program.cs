/*
 * Starts the watcher only when the RemoveToLock setting equals Lock, and otherwise exits at once
 * with code 0. A named mutex limits the program to one running copy. The Waiting form is created
 * but never shown. Application.Run without a form keeps a message loop going so the form's timer
 * can tick. Any exception sets exit code -1.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using OctpassSignoutWorkStation.Codes;

namespace OctpassSignoutWorkStation
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメインエントリ ポイントです。
        /// </summary>
        static void Main(string[] args)
        {
            Mutex mtx = new Mutex(false, "OctpassSignoutWorkStation");
            // A zero timeout returns false at once when another process already holds the mutex,
            // so a second launch quits without doing anything.
            if(mtx.WaitOne(0, false) == false)
            {
                Environment.ExitCode = 0;
                return;
            }

            try
            {
                if (IsWatchReady() == false)
                {
                    Environment.ExitCode = 0;
                    return;
                }

                using (var waiting = new Waiting())
                {
                    Application.Run();
                }
            
                Environment.ExitCode = 0;
            }
            catch
            {
                Environment.ExitCode = -1;
            }

            mtx.ReleaseMutex();
        }

        /// <summary>
        /// 監視開始可能チェック
        /// </summary>
        static private bool IsWatchReady()
        {
            int ret_registory = Registory.GetRemoveToLock();

            if(ret_registory != (int)RemoveToLocks.Lock)
            {
                //レジストリ"OFF"
                return false; 
            }
            return true;
        }
    }
}
