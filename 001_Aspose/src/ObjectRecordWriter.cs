/*
 * Writes a small record made of a 2-byte header, a yIndex only when isExt, the value, and a flag
 * byte of 1 or 0; only the num bytes filled in are written.
 */
using System.IO;

internal sealed class ObjectRecordWriter : RecordBase
{
	internal ObjectRecordWriter()
	{
	}

	internal static void WriteObjectRecord(Stream stream, bool isExt, int yIndex, int value, bool newValue)
	{
		int num = 2;
		byte[] array;
		if (isExt)
		{
			array = new byte[11];
			array[0] = 4;
			array[1] = 9;
			num += ValueConverter.WriteInt32(array, num, yIndex);
		}
		else
		{
			array = new byte[7];
			array[0] = 15;
			array[1] = 5;
		}
		num += ValueConverter.WriteInt32(array, num, value);
		if (newValue)
		{
			array[num++] = 1;
		}
		else
		{
			array[num++] = 0;
		}
		stream.Write(array, 0, num);
	}
}
