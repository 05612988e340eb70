/*
 * Reads a stream byte by byte into memory, drops its first two bytes, and passes the rest to a
 * deflate helper, returning the decompressed bytes.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class ResourceDecoder : StreamBase
{
	public Image GetImage()
	{
		return null;
	}

	public byte[] ReadDecompressedBytes()
	{
		MemoryStream memoryStream = new MemoryStream();
		int num;
		while ((num = zBpVkaaamdivvEYO91IjN8Y().ReadByte()) != -1)
		{
			memoryStream.WriteByte((byte)num);
		}
		memoryStream.Seek(0L, SeekOrigin.Begin);
		byte[] array = new byte[memoryStream.Length - 2];
		Array.Copy(memoryStream.GetBuffer(), 2, array, 0, array.Length);
		byte[] result = DeflateStreamAdapter.ekhp(array);
		memoryStream.Dispose();
		return result;
	}
}
