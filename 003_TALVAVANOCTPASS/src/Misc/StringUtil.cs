namespace TALVAVAN.OCTPASS.Misc
{
    using System.Text;

    public static class StringUtil
    {
        /// <summary>
        /// True when every character takes one byte in Shift_JIS (half-width katakana included).
        /// </summary>
        public static bool IsHankaku(string text)
        {
            return Encoding.GetEncoding("Shift_JIS").GetByteCount(text) == text.Length;
        }
    }
}
