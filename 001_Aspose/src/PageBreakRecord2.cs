/*
 * Builds a record of type 396 that holds one page break as a 20-byte payload, and each Write call
 * replaces any earlier payload.
 */
using System;
using Aspose.Cells;

internal sealed class PageBreakRecord2 : RecordBase
{
	internal PageBreakRecord2()
	{
		syh = 396;
	}

	internal void WriteHorizontalBreak(HorizontalPageBreak c)
	{
		syg = new byte[20];
		// Bytes 0 to 11 hold three ints in the machine's byte order, byte 12 is set to 1 and bytes
		// 13 to 19 stay zero.
		Array.Copy(BitConverter.GetBytes(c.Row), 0, syg, 0, 4);
		Array.Copy(BitConverter.GetBytes(c.StartColumn), 0, syg, 4, 4);
		Array.Copy(BitConverter.GetBytes(c.EndColumn), 0, syg, 8, 4);
		syg[12] = 1;
	}

	internal void WriteVerticalBreak(VerticalPageBreak c)
	{
		syg = new byte[20];
		Array.Copy(BitConverter.GetBytes(c.Column), 0, syg, 0, 4);
		Array.Copy(BitConverter.GetBytes(c.StartRow), 0, syg, 4, 4);
		Array.Copy(BitConverter.GetBytes(c.EndRow), 0, syg, 8, 4);
		syg[12] = 1;
	}
}
