/*
 * Checks shared helpers: card polling through MifareDll, an AES round trip from the USB locker's
 * encryption to SelectCommon's decryption, byte-to-char conversion per charset code, and
 * ValidationUtil's input rules and messages.
 */
using System;
using System.Text;
using TALVAVAN.OCTPASS;
using TALVAVAN.OCTPASS.Misc;
using USBPortLocker;
using Xunit;

namespace Security.Tests
{
    public class MiscTests
    {
        [Fact]
        public void PollingGivesTheCardIdAndNullWithoutACard()
        {
            // With MIFARE_CARD_ID set, each hex pair becomes one byte, so 16 hex digits give 8
            // bytes. Once the variable is cleared, Polling gives null.
            Environment.SetEnvironmentVariable("MIFARE_CARD_ID", "0123456789ABCDEF");
            Assert.Equal(new byte[] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF }, MifareDll.Polling());

            Environment.SetEnvironmentVariable("MIFARE_CARD_ID", null);
            Assert.Null(MifareDll.Polling());
        }

        [Fact]
        public void DecryptionGivesBackWhatTheLockerEncrypted()
        {
            var plain = Encoding.ASCII.GetBytes("0123456789ABCDEF-card");
            // The key is set before encrypting. The output buffer is sized by
            // getEncryptionBufferSize for the plain length, 21 bytes here.
            AES4USBPortLocker.setKey(AES4USBPortLocker.cryptKey);
            var encrypted = new byte[AES4USBPortLocker.getEncryptionBufferSize(plain.Length)];
            AES4USBPortLocker.getEncryption(plain, plain.Length, encrypted);
            byte[] decrypted = null;

            // The result comes back through the ref parameter. A wrong 16-byte key or a 3-byte
            // input gives false instead of an exception.
            Assert.True(SelectCommon.g_getDecryption(AES4USBPortLocker.cryptKey, encrypted, ref decrypted));
            Assert.Equal(plain, decrypted);
            Assert.False(SelectCommon.g_getDecryption(Encoding.ASCII.GetBytes("another-key-16b!"), encrypted, ref decrypted));
            Assert.False(SelectCommon.g_getDecryption(AES4USBPortLocker.cryptKey, new byte[] { 1, 2, 3 }, ref decrypted));
        }

        /// <summary>
        /// Each charset code decodes bytes from the matching encoding back to the same text. Code 0
        /// matches none of them and yields an empty array.
        /// </summary>
        [Theory]
        [InlineData(SelectCommon.CONV_CHR.CONV_ASCII, "us-ascii", "OCTPASS", "OCTPASS")]
        [InlineData(SelectCommon.CONV_CHR.CONV_SHIFT_JIS, "shift_jis", "おくとパス", "おくとパス")]
        [InlineData(SelectCommon.CONV_CHR.CONV_EUC, "euc-jp", "おくとパス", "おくとパス")]
        [InlineData(SelectCommon.CONV_CHR.CONV_UNICODE, "utf-16", "おくとパス", "おくとパス")]
        [InlineData(SelectCommon.CONV_CHR.CONV_UTF8, "utf-8", "おくとパス", "おくとパス")]
        [InlineData((SelectCommon.CONV_CHR)0, "utf-8", "おくとパス", "")]
        public void BytesConvertByEachCharset(SelectCommon.CONV_CHR conv, string encoding, string text, string expected)
        {
            Assert.Equal(expected, new string(SelectCommon.g_getBytToChr(Encoding.GetEncoding(encoding).GetBytes(text), conv)));
        }

        [Fact]
        public void ValidationRules()
        {
            // Semicolon and comma count as NG characters; a period does not.
            Assert.True(ValidationUtil.IsNGCharInclude("a;b"));
            Assert.True(ValidationUtil.IsNGCharInclude("a,b"));
            Assert.False(ValidationUtil.IsNGCharInclude("a.b"));

            // A letter fails the digit check. Full-width digits pass it but are caught by
            // IsNotOneByte, while half-width katakana count as one-byte.
            Assert.True(ValidationUtil.IsNGPINString("12a4"));
            Assert.False(ValidationUtil.IsNGPINString("１２３４"));
            Assert.True(ValidationUtil.IsNotOneByte("１２３４"));
            Assert.False(ValidationUtil.IsNotOneByte("1234ﾊﾟｽ"));

            // Valid PIN length runs from 4 to 20 characters inclusive: 3 and 21 fail.
            Assert.True(ValidationUtil.IsNGPINLength("123"));
            Assert.False(ValidationUtil.IsNGPINLength("1234"));
            Assert.False(ValidationUtil.IsNGPINLength(new string('1', 20)));
            Assert.True(ValidationUtil.IsNGPINLength(new string('1', 21)));

            Assert.True(ValidationUtil.IsReEnterPinNotEqual("1234", "1243"));
            Assert.False(ValidationUtil.IsReEnterPinNotEqual("1234", "1234"));
            // Each message appends fixed Japanese text to the given field name.
            Assert.Equal("PINは数字で入力して下さい", ValidationUtil.GetNGPINStringMessage("PIN"));
            Assert.Equal("PINは半角文字で入力して下さい", ValidationUtil.GetNotOneByteMessage("PIN"));
        }
    }
}
