/*
 * Splits a buffer into length-prefixed rows and hands each one to the page settings, summing the
 * counts that Write returns.
 */
using System.IO;
internal sealed class RowDecoder : RowDecoderBase
{
	public static int DecodeRows(IPageSettings settings, byte[] data, int length, RowSettings rowSettings, bool option)
	{
		int num = 0;
		int result;
		// With fewer than 2 bytes there is no room for a length prefix, so nothing is written.
		if (data.Length < 2)
		{
			result = 0;
		}
		else
		{
			if (length > data.Length)
			{
				length = data.Length;
			}
			BinaryReader binaryReader = new BinaryReader(new MemoryStream(data));
			int num2 = 0;
			while (num2 < length && num2 + 1 < length)
			{
				// BinaryReader reads the 16-bit prefix as little-endian.
				int num3 = (int)binaryReader.ReadInt16();
				num2 += 2;
				RasterEncoding encoding = RasterEncoding.DELTA_ROW;
				byte[] rowData = null;
				// A zero length marks a duplicate row, which is passed on with null data.
				if (num3 == 0)
				{
					encoding = RasterEncoding.DUPLICATE_ROW;
				}
				else
				{
					// Example: with length 10, position 4 and prefix 9, only 6 bytes are read.
					if (num2 + num3 > length)
					{
						num3 = length - num2;
					}
					rowData = binaryReader.ReadBytes(num3);
				}
				int num5 = settings.Write(rowData, 0, num3, encoding, option);
				// A result of -1 from Write stops decoding and keeps the total reached so far.
				if (num5 == -1)
				{
					break;
				}
				num += num5;
				num2 += num3;
			}
			result = num;
		}
		return result;
	}
}
