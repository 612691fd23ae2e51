/*
 * Appends one Shift_JIS line for each automatic lock to a monthly file in the log folder. It does
 * nothing when that folder is missing, and clears a read-only flag first so the append can
 * succeed.
 */
using System;
using System.IO;
using System.Text;

namespace OctpassLockWorkStation
{
    public static class LogWriter
    {
        public static void AutoLockLog()
        {
            string path = @"C:\ZenveTo\おくとパス\LOG\";
            if (!Directory.Exists(path)) return;

            DateTime dt = DateTime.Now;
            // The file name is the year and month as six digits followed by .dll, so every lock in
            // one month goes to the same file.
            string fn = Path.Combine(path, string.Format("{0}.dll", dt.ToString("yyyyMM")));

            if (File.Exists(fn))
            {
                FileAttributes attributes = File.GetAttributes(fn);
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    //書き込み権限ＯＮ
                    File.SetAttributes(fn, attributes & ~FileAttributes.ReadOnly);
                }
            }
            string action = "自動ロック";
            // The fields are time, user, action, an empty field and machine, with a trailing comma
            // leaving a last empty field.
            string msg = string.Format("{0},{1},{2},,{3},", dt.ToString("yyyy/MM/dd HH:mm:ss"), Environment.UserName, action, Environment.MachineName);

            using (var sw = new StreamWriter(fn, true, Encoding.GetEncoding("Shift_JIS")))
            {
                sw.WriteLine(msg);
            }
        }
    }
}
