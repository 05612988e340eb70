/*
 * GetPreviewImage always returns null; ReadCompressedData drains the stream from
 * zBpVkaaamdivvEYO91IjN8Y byte by byte, drops the first two bytes and returns
 * WrappedStream.Decompress of the rest.
 */
using System;
using System.IO;

internal sealed partial class PreviewProvider : BufferedStreamBase
{
	public System.Drawing.Image GetPreviewImage()
	{
		return null;
	}

	public byte[] ReadCompressedData()
	{
		MemoryStream memoryStream = new MemoryStream();
		for (int i = this.zBpVkaaamdivvEYO91IjN8Y().ReadByte(); i != -1; i = this.zBpVkaaamdivvEYO91IjN8Y().ReadByte())
		{
			memoryStream.WriteByte((byte)i);
		}
		memoryStream.Seek(0L, SeekOrigin.Begin);
		// Two bytes shorter than the data read: 10 bytes read give an 8-byte array copied from
		// offset 2.
		byte[] array = new byte[memoryStream.Length - 2L];
		Array.Copy(memoryStream.GetBuffer(), 2, array, 0, array.Length);
		byte[] result = WrappedStream.Decompress(array);
		memoryStream.Dispose();
		return result;
	}
}
