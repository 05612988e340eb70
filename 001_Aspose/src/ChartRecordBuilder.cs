/*
 * Builds a tagged block with tag 2206 whose Data is a 16-byte header followed by typed fields.
 * Each write method sets the size first, allocates Data to match, then fills fixed offsets.
 */
using System;
using Aspose.Cells.Charts;

internal sealed class ChartRecordBuilder : TaggedBlock
{
	internal ChartRecordBuilder()
	{
		SetTag((short)2206);
	}

	internal void WriteBytesRecord(byte[] bytes)
	{
		SetSize((short)(16 + bytes.Length));
		Data = new byte[GetSize()];
		Data[0] = 158;
		Data[1] = 8;
		// Offset 12 holds the record size minus 20. A 10-byte input gives a 26-byte record and 6
		// here; the axis writers store 10 and 12 for their sizes of 30 and 32 in the same way.
		Array.Copy(BitConverter.GetBytes(bytes.Length - 4), 0, Data, 12, 4);
		Array.Copy(bytes, 0, Data, 16, bytes.Length);
	}

	internal void WriteAxisLabelsRecord(Aspose.Cells.Charts.Axis ax)
	{
		SetSize(30);
		Data = new byte[GetSize()];
		Data[0] = 158;
		Data[1] = 8;
		int num = 12;
		Data[num] = 10;
		num += 6;
		Data[num] = 4;
		num += 2;
		WriteBoolField(!ax.HasMultiLevelLabels, 82, Data, num);
	}

	internal void WriteTickMarkRecord(Aspose.Cells.Charts.Axis ax)
	{
		SetSize(32);
		Data = new byte[GetSize()];
		Data[0] = 158;
		Data[1] = 8;
		int num = 12;
		Data[num] = 12;
		num += 6;
		Data[num] = 4;
		num += 2;
		WriteIntField(ax.TickMarkSpacing, 81, Data, num);
	}

	internal static int WriteIntField(int value, byte type, byte[] bytes, int pos)
	{
		// Field layout: byte 4 at pos, the type at pos+2, and the value from pos+4. The returned 8
		// is the number of bytes used, so callers can advance.
		bytes[pos] = 4;
		bytes[pos + 2] = type;
		Array.Copy(BitConverter.GetBytes(value), 0, bytes, pos + 4, 4);
		return 8;
	}

	/// <summary>
	/// The value byte is set only for true, and it is set to 1; false leaves the buffer as it was.
	/// It returns 6 bytes used.
	/// </summary>
	internal static int WriteBoolField(bool value, byte type, byte[] bytes, int pos)
	{
		bytes[pos] = 2;
		bytes[pos + 2] = type;
		if (value)
		{
			bytes[pos + 4] = 1;
		}
		return 6;
	}
}
