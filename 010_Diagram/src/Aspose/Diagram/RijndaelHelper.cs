/*
 * Builds a 128-bit-block Rijndael decryptor from a raw key and streams data through it.
 */
using Aspose.Diagram;
using System.IO;
using System.Security.Cryptography;

#pragma warning disable
namespace Aspose.Diagram
{
	internal sealed class RijndaelHelper
	{
		public RijndaelHelper()
		{
		}

		/// <summary>
		/// The key length sets the key size, so the key must be 16, 24 or 32 bytes. ECB with no
		/// padding needs input in whole 16-byte blocks.
		/// </summary>
		public static ICryptoTransform CreateRijndaelDecryptor(byte[] byte_0)
		{
			RijndaelManaged rijndaelManaged = new RijndaelManaged();
			rijndaelManaged.BlockSize = 128;
			rijndaelManaged.KeySize = byte_0.Length * 8;
			rijndaelManaged.Key = byte_0;
			rijndaelManaged.IV = byte_0;
			rijndaelManaged.Mode = CipherMode.ECB;
			rijndaelManaged.Padding = PaddingMode.None;
			ICryptoTransform result = rijndaelManaged.CreateDecryptor();
			return result;
		}

		public static void DecryptStream(Stream stream_0, Stream stream_1, ICryptoTransform icryptoTransform_0)
		{
			// Decrypted bytes are read from stream_0 and copied into stream_1 by
			// DataConversionHelper.CopyStream.
			CryptoStream cryptoStream = new CryptoStream(stream_0, icryptoTransform_0, CryptoStreamMode.Read);
			DataConversionHelper.CopyStream(cryptoStream, stream_1);
		}
	}
}
