/*
 * A tagged block with tag 251 and a four-byte data area. Its first byte is the format's cgsh cast
 * to byte, so only the low eight bits are kept.
 */
using System;
using System.Runtime.CompilerServices;
using Aspose.Cells.Pivot;

internal sealed class PivotFormatRecord2 : TaggedBlock
{
	internal PivotFormatRecord2(PivotTableFormat format)
	{
		this.format = format;
		this.SetTag(251);
		this.AllocateData();
	}

	internal void AllocateData()
	{
		this.SetSize(4);
		this.Data = new byte[this.GetSize()];
		this.Data[0] = (byte)this.format.cgsh;
	}

	internal void WriteShort(short value)
	{
		// Writes into bytes 2 and 3 in the machine's byte order, as BitConverter does.
		Array.Copy(BitConverter.GetBytes(value), 0, this.Data, 2, 2);
	}

	private PivotTableFormat format;
}
