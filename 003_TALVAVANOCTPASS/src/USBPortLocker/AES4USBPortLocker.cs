using System;
using System.Security.Cryptography;


namespace USBPortLocker
{
	/// <summary>
	/// USBロックのパスワードの暗号化です。
	/// AES、ECB、PKCS7 パディングなので、同じパスワードはいつも同じバイト列になります。
	/// </summary>
	public static class AES4USBPortLocker
	{
		/// <summary>
		/// USBロックの暗号鍵(16バイト)
		/// </summary>
		public static readonly byte[] cryptKey = System.Text.Encoding.ASCII.GetBytes("USBLOCK_KEY_PHLD");

		private const int BLOCK_SIZE = 16;

		private static byte[] key;

		/// <summary>
		/// 暗号鍵を設定する
		/// </summary>
		public static void setKey(byte[] k)
		{
			key = k;
		}

		/// <summary>
		/// 暗号化したデータの長さを返す(PKCS7 では必ず 1～16 バイト増える)
		/// </summary>
		public static int getEncryptionBufferSize(int length)
		{
			return (length / BLOCK_SIZE + 1) * BLOCK_SIZE;
		}

		/// <summary>
		/// src の先頭 length バイトを暗号化して dst に入れる
		/// </summary>
		public static void getEncryption(byte[] src, int length, byte[] dst)
		{
			byte[] enc = Transform(key, src, length, true);
			Array.Copy(enc, dst, enc.Length);
		}

		/// <summary>
		/// AES の処理本体(talvavanCryptIF の復号も使う)
		/// </summary>
		internal static byte[] Transform(byte[] k, byte[] data, int length, bool encrypt)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.PKCS7;
				aes.Key = k;
				using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
				{
					return transform.TransformFinalBlock(data, 0, length);
				}
			}
		}
	}
}
