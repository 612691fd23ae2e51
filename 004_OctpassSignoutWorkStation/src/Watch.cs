using OctpassSignoutWorkStation.Codes;

namespace OctpassSignoutWorkStation
{
    class Watch
    {
        private enum ExitWindows : uint
        {
            /// <summary>do a logoff</summary>
            EWX_LOGOFF = 0x00000000,
            /// <summary>shut the system down</summary>
            EWX_SHUTDOWN = 0x00000001,
            /// <summary>shut down and restart the system</summary>
            EWX_REBOOT = 0x00000002,
            /// <summary>shut down and power off (on machines that support power off)</summary>
            EWX_POWEROFF = 0x00000008,
            /// <summary>restart registered applications after the system restarts</summary>
            EWX_RESTARTAPPS = 0x00000040,
            /// <summary>force processes to terminate</summary>
            EWX_FORCE = 0x00000004,
            /// <summary>force processes to terminate if they do not respond</summary>
            EWX_FORCEIFHUNG = 0x00000010,
        }

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern bool ExitWindowsEx(ExitWindows uFlags, int dwReason);

        /// <summary>
        /// ワークステーションから強制的にサインアウトするメソッド
        /// </summary>
        public void SignoutWorkStation()
        {
            // Signout runs only after every check passes; the Win32 result is stored but not acted
            // on.
            if(IsSignoutWorkStationAble() == true)
            {
                // EWX_FORCE alone is 0x4, and because EWX_LOGOFF is 0 this value means a forced
                // logoff, so applications cannot block or delay it.
                bool ret_win32_call = ExitWindowsEx(ExitWindows.EWX_FORCE, 0);
            }
        }

        /// <summary>
        /// サインアウト可能チェック
        /// </summary>
        private bool IsSignoutWorkStationAble()
        {
            bool retValue = false;

            // レジストリチェック
            {
                // Auto-lock is checked again on every tick, so clearing the setting while running
                // stops signouts without a restart.
                int ret_registory = Registory.GetRemoveToLock();

                if(ret_registory != (int)RemoveToLocks.Lock)
                {
                    //レジストリ"OFF"
                    return false; 
                }
            }

            //"device01"ログインフラグ取得
            {
                byte[] accept_code_by_device01 = Registory.GetDevice01();
                // Fewer than 8 bytes or a missing value leaves retValue false, so absent data
                // never signs the user out.
                if(accept_code_by_device01 != null && 
                    accept_code_by_device01.Length >= 8)
                {
                    // Bytes 4 to 7 read as little-endian give the value 2 only for the pattern 02
                    // 00 00 00; the first four bytes are ignored.
                    retValue = (accept_code_by_device01[4] == 0x02 && 
                                accept_code_by_device01[5] == 0x00 &&
                                accept_code_by_device01[6] == 0x00 &&
                                accept_code_by_device01[7] == 0x00 );
                }
                accept_code_by_device01 = null;
            }
        
            return retValue;
        }
    }
}
