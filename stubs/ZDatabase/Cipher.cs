// Stands in for the cipher of the SelroVo.LocalPersistance save library.
// A plain stand-in: deterministic AES-CBC with a fixed key and IV derived from a constant, as
// Base64 text, so the same plain text always gives the same cipher text.
using System;
using System.Security.Cryptography;
using System.Text;

namespace SelroVo.LocalPersistance
{
	public static class Cipher
	{
		private const string SECRET = "SelroVo.LocalPersistance stand-in";

		private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes(SECRET));
		private static readonly byte[] IV = MD5.HashData(Encoding.UTF8.GetBytes(SECRET));

		public static string Encrypt(string plainText)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Key;
				byte[] cipherBytes = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText ?? string.Empty), IV);
				return Convert.ToBase64String(cipherBytes);
			}
		}

		public static string Decrypt(string cipherText)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Key;
				byte[] plainBytes = aes.DecryptCbc(Convert.FromBase64String(cipherText), IV);
				return Encoding.UTF8.GetString(plainBytes);
			}
		}
	}
}
