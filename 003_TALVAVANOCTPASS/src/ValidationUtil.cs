namespace TALVAVAN.OCTPASS
{
    using System.Linq;
    using TALVAVAN.OCTPASS.Misc;

    /// <summary>
    /// Input rules of the user dialogs. Each Get...Message names the field by its label text.
    /// </summary>
    public static class ValidationUtil
    {
        private const int PIN_MIN_LENGTH = 4;
        /// <summary>
        /// The PIN boxes hold 20 characters.
        /// </summary>
        private const int PIN_MAX_LENGTH = 20;

        /// <summary>
        /// ';' and ',' separate the fields of the product's records.
        /// </summary>
        public static bool IsNGCharInclude(string text)
        {
            return text.IndexOfAny(new char[] { ';', ',' }) != -1;
        }

        public static string GetNGCharIncludeMessage(string label)
        {
            return string.Format("{0}にセミコロン「;」、カンマ「,」を含めることはできません", label);
        }

        /// <summary>
        /// A full-width digit passes here; IsNotOneByte refuses it.
        /// </summary>
        public static bool IsNGPINString(string pin)
        {
            return !pin.All(char.IsDigit);
        }

        public static string GetNGPINStringMessage(string label)
        {
            return string.Format("{0}は数字で入力して下さい", label);
        }

        public static bool IsNGPINLength(string pin)
        {
            return pin.Length < PIN_MIN_LENGTH || pin.Length > PIN_MAX_LENGTH;
        }

        public static string GetNGPINLengthMessage(string label)
        {
            return string.Format("{0}は{1}文字以上{2}文字以内で入力して下さい", label, PIN_MIN_LENGTH, PIN_MAX_LENGTH);
        }

        public static bool IsNotOneByte(string text)
        {
            return !StringUtil.IsHankaku(text);
        }

        public static string GetNotOneByteMessage(string label)
        {
            return string.Format("{0}は半角文字で入力して下さい", label);
        }

        public static bool IsReEnterPinNotEqual(string pin, string pin2)
        {
            return pin != pin2;
        }

        public static string GetReEnterPinNotEqualMessage(string label)
        {
            return string.Format("{0}が確認用の入力と一致しません", label);
        }
    }
}
