/*
 * Holds byte-array helpers. Copy and CopyRange forward to BrotliNative.jdo and jdp, and Compress
 * and Decompress go through CompressionStream2, with compression using ByteSource.BestCompression.
 */
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;

using Aspose.Font;

internal static class ByteCodec
{
	public static byte[] Copy(byte[] data)
	{
		return BrotliNative.jdo(data, 0, data.Length, null);
	}

	public static byte[] CopyRange(byte[] data, int length)
	{
		return BrotliNative.jdp(data, 0, length, -1, -1, null);
	}

	public static byte[] Compress(byte[] data)
	{
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			System.IO.Stream stream = new CompressionStream2(memoryStream, CodecMode.Compress, ByteSource.BestCompression);
			using (stream)
			{
				stream.Write(data, 0, data.Length);
			}
			// This is read only after the inner using block has disposed the compression stream,
			// so anything it writes on disposal is included.
			return memoryStream.ToArray();
		}
	}

	public static byte[] Decompress(byte[] data)
	{
		return CompressionStream2.DecompressBytes(data);
	}
}
