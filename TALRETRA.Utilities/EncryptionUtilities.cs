using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TALRETRA.Utilities
{
	/// <summary>
	/// AES with key and IV derived from Secret alone, so the same text always gives the same
	/// cipher text (a stored value can be checked by encrypting again). Set Secret first.
	/// </summary>
	public static class EncryptionUtilities
	{
		public static string Secret { get; set; }

		/// <summary>
		/// Base64 cipher text of the UTF-8 text; blank text gives an empty string.
		/// </summary>
		public static string EncryptStringAES(string plainText)
		{
			if (string.IsNullOrEmpty(plainText)) return string.Empty;
			using (Aes aes = CreateAes())
			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			{
				byte[] data = Encoding.UTF8.GetBytes(plainText);
				return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
			}
		}

		/// <summary>
		/// Inverse of EncryptStringAES; blank text gives an empty string.
		/// </summary>
		public static string DecryptStringAES(string cipherText)
		{
			if (string.IsNullOrWhiteSpace(cipherText)) return string.Empty;
			using (Aes aes = CreateAes())
			using (ICryptoTransform decryptor = aes.CreateDecryptor())
			{
				byte[] data = Convert.FromBase64String(cipherText.Trim());
				return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
			}
		}

		private static Aes CreateAes()
		{
			Aes aes = Aes.Create();
			using (SHA256 sha = SHA256.Create())
			{
				aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(Secret ?? string.Empty));
				byte[] iv = new byte[16];
				Array.Copy(sha.ComputeHash(aes.Key), iv, iv.Length);
				aes.IV = iv;
			}
			return aes;
		}
	}
}
