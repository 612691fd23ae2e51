/*
 * Reads a card ID through the native mifare_library. Open and Close do nothing and always report
 * success. Polling gets a native buffer, copies its first eight bytes and frees it, and reports no
 * card when all eight bytes are zero.
 */
namespace TALVAVAN.OCTPASS.Misc
{
    using System;
    using System.Runtime.InteropServices;

    public static class MifareDll
    {
        /// <summary>
        /// Shared by every Polling call: the array returned is this same instance, so the next poll
        /// overwrites a result the caller still holds.
        /// </summary>
        private static byte[] cardId = new byte[8];

        public static bool Close()
        {
            return true;
        }

        public static bool Open()
        {
            return true;
        }

        public static byte[] Polling()
        {
            IntPtr ptr = Dll.GetCardId();
            // The bytes must be copied before CardIdFree releases the native memory.
            Marshal.Copy(ptr, cardId, 0, cardId.Length);
            Dll.CardIdFree(ptr);
            // An all-zero ID is treated as no card present, and the caller gets null.
            if (((((((cardId[0] == 0) && (cardId[1] == 0)) && ((cardId[2] == 0) && (cardId[3] == 0))) && ((cardId[4] == 0) && (cardId[5] == 0))) && (cardId[6] == 0)) && (cardId[7] == 0)))
            {
                return null;
            }
            return cardId;
        }

        private static class Dll
        {
            [DllImport("mifare_library.dll", EntryPoint="CardIdFree")]
            public static extern void CardIdFree(IntPtr ptr);
            [DllImport("mifare_library.dll", EntryPoint="GetCardId")]
            public static extern IntPtr GetCardId();
        }
    }
}
