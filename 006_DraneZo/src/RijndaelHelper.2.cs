/*
 * Builds a Rijndael decryptor from a raw key and decrypts a stream into another by reading through
 * a CryptoStream.
 */
using System.IO;
using System.Security.Cryptography;

internal static class RijndaelHelper
{
	public static ICryptoTransform CreateRijndaelDecryptor(byte[] encryptionKey)
	{
		// KeySize follows the key length, so a 16-byte key gives 128 bits; with no padding, input
		// must be a whole number of 16-byte blocks.
		return new RijndaelManaged
		{
			BlockSize = 128,
			KeySize = encryptionKey.Length * 8,
			Key = encryptionKey,
			IV = encryptionKey,
			Mode = CipherMode.ECB,
			Padding = PaddingMode.None
		}.CreateDecryptor();
	}

	public static void DecryptStream(Stream memStream, Stream dummy, ICryptoTransform aesDecryptor)
	{
		StreamCopier.Copy(new CryptoStream(memStream, aesDecryptor, CryptoStreamMode.Read), dummy);
	}
}
