/*
 * Builds a Rijndael decryptor from a key and copies the decrypted bytes of one stream into another
 * through a CryptoStream.
 */
using System.IO;
using System.Security.Cryptography;

internal static class CryptoHelper
{
	public static ICryptoTransform CreateDecryptor(byte[] key)
	{
		RijndaelManaged rijndaelManaged = new RijndaelManaged();
		rijndaelManaged.BlockSize = 128;
		// The key size follows the array length, so the key must be 16, 24 or 32 bytes long.
		rijndaelManaged.KeySize = key.Length * 8;
		rijndaelManaged.Key = key;
		rijndaelManaged.IV = key;
		rijndaelManaged.Mode = CipherMode.ECB;
		// With no padding, the encrypted input must be a whole number of 16-byte blocks.
		rijndaelManaged.Padding = PaddingMode.None;
		return rijndaelManaged.CreateDecryptor();
	}

	public static void CopyDecrypted(Stream input, Stream output, ICryptoTransform decryptor)
	{
		NumberConverter.ctxh(new CryptoStream(input, decryptor, CryptoStreamMode.Read), output);
	}
}
