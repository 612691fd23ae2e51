/*
 * Reads settings from one HKLM key. Each getter opens the key, reads a single value, closes the
 * key, and falls back to 0 or null when the key or value is absent.
 */
using Microsoft.Win32;

namespace OctpassLockWorkStation
{
    public static class Registory
    {
        const string REGISTORY_ENTRY = @"SOFTWARE\ZenveTo\おくとパス";
        public static int GetRemoveToLock()
        {
            int retVal = 0;
            var reg = Registry.LocalMachine.OpenSubKey(REGISTORY_ENTRY);
            if (reg != null)
            {
                var o = reg.GetValue("RemoveToLock");
                if (o != null)
                {
                    // The cast expects a DWORD value; a value of another registry type throws
                    // InvalidCastException.
                    retVal = (int)o;
                }
                reg.Close();
            }
            return retVal;
        }

        public static int GetSafetyLogin()
        {
            int retVal = 0;
            var reg = Registry.LocalMachine.OpenSubKey(REGISTORY_ENTRY);
            if (reg != null)
            {
                var o = reg.GetValue("SafetyLogin");
                if (o != null)
                {
                    retVal = (int)o;
                }
                reg.Close();
            }
            return retVal;
        }

        public static byte[] GetDevice01()
        {
            byte[] retVal = null;
            var reg = Registry.LocalMachine.OpenSubKey(REGISTORY_ENTRY);
            if (reg != null)
            {
                var o = reg.GetValue("device01");
                if (o != null)
                {
                    // The cast expects binary data; Watch then reads indices 1 through 15, so the
                    // array needs at least 16 bytes.
                    retVal = (byte[])o;
                }
                reg.Close();
            }
            return retVal;
        }
    }
}
