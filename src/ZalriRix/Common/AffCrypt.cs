/*
 * Encrypts and decrypts strings with Rijndael, using 256-bit blocks and a key built from a
 * caller-supplied identifier. Encrypt wraps the Base64 ciphertext in "[%" and "%]" markers.
 * Crypted tests for those markers, and Decrypt strips them before reversing the steps. Decrypt
 * returns unmarked input unchanged.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace ZalriRix.Common
{
	public sealed class AffCrypt
	{
		private RijndaelManaged Algorithm;
		private MemoryStream memStream;
		private ICryptoTransform EncryptorDecryptor;
		private CryptoStream crStream;
		private StreamWriter strWriter;
		private StreamReader strReader;
		private byte[] key;
		private byte[] iv;

		public AffCrypt(string NET_ID)
		{
			string strKey = NET_ID + "KEY_SUFX";
			string strIV = "IV_VALUE__";

			this.key = new byte[32];
			this.iv = new byte[32];

			int i = 0;
			// Each character becomes one byte of a 32-byte array. The identifier plus suffix must
			// fit in 32 characters, each with a code below 256, or the constructor throws.
			foreach(char c in strKey) key[i++] = Convert.ToByte(c);	i = 0;
			foreach(char c in strIV) iv[i++] = Convert.ToByte(c);
		}

		public bool Crypted(string s)
		{
			return ((s.Length > 4) && (s.Substring(0, 2).Equals("[%") && s.Substring(s.Length-2).Equals("%]")));
		}

		public string Encrypt(string s)
		{
			Algorithm = new RijndaelManaged();
			// The 256-bit block size matches the 32-byte IV, and the decrypt path sets the same
			// sizes.
			Algorithm.BlockSize = 256;
			Algorithm.KeySize = 256;

			EncryptorDecryptor = Algorithm.CreateEncryptor(key, iv);

			memStream = new MemoryStream();

			// encrypt the string into the memory stream
			crStream = new CryptoStream(memStream, EncryptorDecryptor, CryptoStreamMode.Write);
			strWriter = new StreamWriter(crStream);
			strWriter.Write(s);
			strWriter.Flush();
			// FlushFinalBlock writes the padded last block before the stream is read back.
			crStream.FlushFinalBlock();

			// read it from memory into a byte array for conversion
			byte[] result = new byte[memStream.Length];
			memStream.Position = 0;
			memStream.Read(result, 0, result.Length);

			return "[%" + Convert.ToBase64String(result) + "%]";
		}

		public string Decrypt(string s)
		{
			if(this.Crypted(s))
				s = s.Substring(2 , s.Length - 4);
			else
				return s;

			try
			{
				Algorithm = new RijndaelManaged();
				Algorithm.BlockSize = 256;
				Algorithm.KeySize = 256;

				byte[] enc = Convert.FromBase64String(s);
				MemoryStream decStream = new MemoryStream(enc);
				ICryptoTransform decryptor = Algorithm.CreateDecryptor(key, iv);

				decStream.Position = 0;
				CryptoStream decCrStream = new CryptoStream(decStream, decryptor, CryptoStreamMode.Read);
				strReader = new StreamReader(decCrStream);
				return strReader.ReadToEnd();
			}
			catch
			{
				// Any failure, such as bad Base64 or a mismatched key, yields an empty string
				// instead of an exception.
				return string.Empty;
			}
		}
	}
}
