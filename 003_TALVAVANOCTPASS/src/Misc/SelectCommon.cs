/*
 * Helpers for decrypting a byte buffer with a given key through talvavanCryptIF and for turning
 * bytes into characters with a chosen encoding. Decryption reports failure by its return value
 * instead of throwing.
 */
namespace TALVAVAN.OCTPASS.Misc
{
    using System;
    using System.Text;

    public static class SelectCommon
    {
        private static talvavanCryptIF CryptIF;

        /// <summary>
        /// Sets the key, asks for the output size, allocates bytDecValue at that size and decrypts
        /// into it. The crypto object lives in a static field but is disposed when the using block
        /// ends, on success or failure.
        /// </summary>
        public static bool g_getDecryption(byte[] cryptKey, byte[] bytValue, ref byte[] bytDecValue)
        {
            bool flag = true;
            using (CryptIF = new talvavanCryptIF())
            {
                try
                {
                    CryptIF.talvavanLib_setKey(cryptKey);
                    int length = CryptIF.talvavanLib_getDecryptionBufferSize(bytValue, bytValue.Length);
                    // A size of -1 is treated as zero, so the caller gets an empty array and true.
                    if (length == -1)
                    {
                        length = 0;
                    }
                    bytDecValue = new byte[length];
                    CryptIF.talvavanLib_getDecryption(bytValue, bytValue.Length, bytDecValue);
                    return flag;
                }
                catch (Exception)
                {
                    // Any exception, including a null bytValue at the Length access, yields false.
                    // bytDecValue may already have been replaced by then.
                    return false;
                }
            }
        }

        public static char[] g_getBytToChr(byte[] bytValue, CONV_CHR cnv)
        {
            char[] chArray = null;
            chArray = new char[0];
            CONV_CHR conv_chr = cnv;
            switch (conv_chr)
            {
                case CONV_CHR.CONV_ASCII:
                    return Encoding.ASCII.GetChars(bytValue);

                case CONV_CHR.CONV_SHIFT_JIS:
                    return Encoding.GetEncoding("shift_jis").GetChars(bytValue);

                case CONV_CHR.CONV_EUC:
                    return Encoding.GetEncoding("euc-jp").GetChars(bytValue);

                case CONV_CHR.CONV_UNICODE:
                    return Encoding.Unicode.GetChars(bytValue);

                case CONV_CHR.CONV_UTF8:
                    return Encoding.UTF8.GetChars(bytValue);
            }
            // Reached for any value outside the enum's cases, such as default(CONV_CHR), which is
            // 0 because the members start at 1; the caller then gets an empty array.
            return chArray;
        }

        public enum CONV_CHR
        {
            CONV_ASCII = 1,
            CONV_SHIFT_JIS = 2,
            CONV_EUC = 3,
            CONV_UNICODE = 4,
            CONV_UTF8 = 5
        }
    }
}
