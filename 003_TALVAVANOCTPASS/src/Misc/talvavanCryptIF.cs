namespace TALVAVAN.OCTPASS.Misc
{
    using System;
    using System.Security.Cryptography;
    using USBPortLocker;

    /// <summary>
    /// Decrypts with the scheme of AES4USBPortLocker (AES, ECB, PKCS7 padding), so what one
    /// encrypts with a key the other decrypts with the same key.
    /// </summary>
    public class talvavanCryptIF : IDisposable
    {
        private byte[] key;

        public void talvavanLib_setKey(byte[] key)
        {
            this.key = key;
        }

        /// <summary>
        /// Gives the plain length, or -1 when the data can't be decrypted with the key.
        /// </summary>
        public int talvavanLib_getDecryptionBufferSize(byte[] data, int length)
        {
            try
            {
                return AES4USBPortLocker.Transform(this.key, data, length, false).Length;
            }
            catch (CryptographicException)
            {
                return -1;
            }
        }

        /// <summary>
        /// dst must hold the length that talvavanLib_getDecryptionBufferSize gave.
        /// </summary>
        public void talvavanLib_getDecryption(byte[] data, int length, byte[] dst)
        {
            byte[] plain = AES4USBPortLocker.Transform(this.key, data, length, false);
            Array.Copy(plain, dst, plain.Length);
        }

        public void Dispose()
        {
            this.key = null;
        }
    }
}
