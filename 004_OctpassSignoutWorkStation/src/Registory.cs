/*
 * Reads the program's settings from one fixed subkey of HKEY_LOCAL_MACHINE. Every getter opens the
 * key read-only and closes it before returning. If the key or the value is absent, a getter
 * returns a default: 0 (Normal), or null for device01. An unconfigured machine therefore behaves
 * as switched off. Values are cast directly, so a setting stored with an unexpected registry type
 * throws InvalidCastException.
 */
using Microsoft.Win32;


namespace OctpassSignoutWorkStation
{
    /// <summary>
    /// レジストリアクセスクラス
    /// </summary>
    public static class Registory
    {
        /// <summary>
        /// This path is relative to LocalMachine, and all three getters share it.
        /// </summary>
        const string REGISTORY_ENTRY = @"SOFTWARE\ZenveTo\おくとパス";

        /// <summary>
        /// 利用者不在時にロック処理を使用するかどうか取得する
        /// </summary>
        public static int GetRemoveToLock()
        {
            int retValue = 0;                   // 0: "OFF", 1: "Lock"
        
            // Passing false opens the key read-only. The call returns null when the subkey does
            // not exist.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(REGISTORY_ENTRY, false);
            if(key != null)
            {
                object obj = key.GetValue("RemoveToLock");
                if (obj != null)
                {
                    retValue = (int)obj;
                }
                key.Close();
            }
            return retValue;
        }

        /// <summary>
        /// おくとパスが採用する安全確認レベルを取得する
        /// </summary>
        public static int GetSafetyLogin()
        {
            int retValue = 0;                   // 0: None, 1: Safety

            RegistryKey key = Registry.LocalMachine.OpenSubKey(REGISTORY_ENTRY, false);
            if (key != null)
            {
                object obj = key.GetValue("SafetyLogin");
                if (obj != null)
                {
                    retValue = (int)obj;
                }
                key.Close();
            }
            return retValue;
        }

        /// <summary>
        /// 機器"device01"のログインフラグを取得する
        /// </summary>
        public static byte[] GetDevice01()
        {
            byte[] retValue = null;

            RegistryKey key = Registry.LocalMachine.OpenSubKey(REGISTORY_ENTRY, false);
            if (key != null)
            {
                object obj = key.GetValue("device01");
                if (obj != null)
                {
                    // The raw bytes are returned unchecked, so callers must test the length. Watch
                    // reads bytes 4 to 7 only when the array holds at least 8 bytes.
                    retValue = (byte[])obj;
                }
                key.Close();
            }
            return retValue;
        }
    }
}
