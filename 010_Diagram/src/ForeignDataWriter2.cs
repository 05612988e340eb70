/*
 * Splits a shape's ForeignData bytes into records of at most 8192 bytes, kept in chunks. It then
 * writes one header block describing the total length and each chunk. Only the header array is
 * passed to the writer; the chunk records stay in the chunks list.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class ForeignDataWriter2
{
	private Shape shape;

	private RecordWriter2 writer;

	internal RecordNode unusedFormat;

	internal List<BinaryRecord> chunks = new List<BinaryRecord>();

	public ForeignDataWriter2(Shape owner, RecordWriter2 recordWriter)
	{
		shape = owner;
		writer = recordWriter;
	}

	internal void WriteForeignData()
	{
		int num = GetChunkCount();
		// The header is 36 bytes plus 18 per chunk. For example, 20,000 bytes makes chunks of
		// 8192, 8192 and 3616, giving a 90-byte header. Empty data gives a 36-byte header and no
		// chunks.
		byte[] array = new byte[num * 18 + 36];
		array[0] = 28;
		// Bytes 8–11 hold the total data length, bytes 28–31 the chunk count, and per-chunk
		// entries start at offset 36.
		Array.Copy(BitConverter.GetBytes(shape.ForeignData.Value.Length), 0, array, 8, 4);
		int num2 = 28;
		Array.Copy(BitConverter.GetBytes(num), 0, array, num2, 4);
		num2 += 8;
		BinaryRecord record = null;
		int num3 = shape.ForeignData.Value.Length;
		int num4 = 0;
		int num5;
		while (num3 > 0)
		{
			num5 = ((num3 > 8192) ? 8192 : num3);
			byte[] array2 = new byte[num5];
			Array.Copy(shape.ForeignData.Value, num4, array2, 0, num5);
			record = DiagramRecordBuilder.CreateRecord(array2, 31, 66);
			chunks.Add(record);
			DiagramRecordBuilder.WriteRecordHeader(array, record.jxs(), num2);
			num2 += 18;
			num3 -= num5;
			num4 += num5;
		}
		writer.yun(array, 0, array.Length);
		writer.yup();
	}

	private int GetChunkCount()
	{
		int num = shape.ForeignData.Value.Length;
		return (int)Math.Ceiling((double)num / 8192.0);
	}
}
