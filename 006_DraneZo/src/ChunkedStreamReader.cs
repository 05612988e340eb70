/*
 * Reads a buffer of tagged chunks, each giving a kind and a length, and passes each chunk to
 * image.EncodeRows, summing the counts it returns. Reading stops at count, at a kind above 5, or
 * when EncodeRows returns -1.
 */
using System.IO;

internal sealed class ChunkedStreamReader
{
	public static int ReadChunks(IImageData image, byte[] data, int count, DecodeContext context, bool flag)
	{
		if (data.Length < 3)
		{
			return 0;
		}
		if (count > data.Length)
		{
			count = data.Length;
		}
		BigEndianReader reader = new BigEndianReader(new MemoryStream(data));
		int total = 0;
		int offset = 0;
		while (offset < count && offset + 1 < count)
		{
			int kind = (int)reader.beej();
			if (kind > 3 && offset + 3 > count || (long)kind > 5L)
			{
				break;
			}
			offset++;
			if (kind == 5)
			{
				kind = 6;
			}
			int length = reader.beed();
			offset += 2;
			if (kind < 4 && offset + length > count)
			{
				length = count - offset;
			}
			int written = image.EncodeRows(data, offset, length, (RasterEncoding)kind, flag);
			if (written == -1)
			{
				break;
			}
			total += written;
			// Only kinds below 4 carry a payload that is skipped here. Kinds 4 and 6 advance
			// nothing beyond their header.
			if (kind < 4)
			{
				offset += length;
				reader.beek(length);
			}
		}
		return total;
	}
}
