/*
 * Writes a payload as a tag-77 record, moving any bytes that do not fit into tag-60 continuation
 * records. Each record's length field is capped at 8224.
 */
using System;

internal sealed class ChunkedRecord : TaggedBlock
{
	internal ChunkedRecord()
	{
		SetTag(77);
	}

	internal void SetPayload(byte[] c)
	{
		Data = c;
	}

	internal override void Serialize(BinaryStreamWriter c)
	{
		byte[] array = new byte[6] { 77, 0, 0, 0, 0, 0 };
		// The 6-byte header counts two bytes after the length field, so the length is payload plus
		// 2; for example, 100 bytes gives 102.
		if (Data.Length + 2 <= 8224)
		{
			Array.Copy(BitConverter.GetBytes(Data.Length + 2), 0, array, 2, 2);
			c.WriteBytes(array);
			c.WriteBytes(Data);
			return;
		}
		Array.Copy(BitConverter.GetBytes((short)8224), 0, array, 2, 2);
		c.WriteBytes(array);
		c.WriteBytesCount(Data, 8222);
		int num = 8222;
		// Continuations have a 4-byte header. With 10000 bytes, the first record carries 8222 and
		// one continuation carries 1778.
		array = new byte[4] { 60, 0, 0, 0 };
		while (num < Data.Length)
		{
			int num2 = Data.Length - num;
			if (num2 > 8224)
			{
				Array.Copy(BitConverter.GetBytes((short)8224), 0, array, 2, 2);
				c.WriteBytes(array);
				c.WriteBytesRange(Data, num, 8224);
				num += 8224;
			}
			else
			{
				Array.Copy(BitConverter.GetBytes(num2), 0, array, 2, 2);
				c.WriteBytes(array);
				c.WriteBytesRange(Data, num, num2);
				break;
			}
		}
	}
}
