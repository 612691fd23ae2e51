/*
 * Reads the RemoveToLock value under the local-machine key and returns 0 when the key or the value
 * is missing.
 */
using Microsoft.Win32;

namespace OctopassLogMerge.Misc
{
    public static class Registory
    {
        private const string REGISTORY_ENTRY = @"SOFTWARE\ZenveTo\おくとパス";

        public static int GetRemoveToLock()
        {
            var rtn = 0;
            var regKey = Registry.LocalMachine.OpenSubKey(REGISTORY_ENTRY, false);

            if (regKey != null)
            {
                var getValue = regKey.GetValue("RemoveToLock");
                if (getValue != null)
                {
                    // The value is unboxed straight to int, so it has to be stored as a DWORD.
                    rtn = (int)getValue;
                }

                regKey.Close();
            }

            return rtn;
        }
    }
}
