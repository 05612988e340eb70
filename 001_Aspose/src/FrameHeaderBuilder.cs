/*
 * Builds an 8-byte block tagged 248 from a page-break triplet. The row index goes in bytes 0–1,
 * the column in bytes 2–3 and the sheet in bytes 6–7; bytes 4–5 stay zero.
 */
using System;
using System.Text;

using Aspose.Cells;

internal sealed class FrameHeaderBuilder : TaggedBlock
{
	internal FrameHeaderBuilder(UShortTriplet pPageBreak)
	{
		SetTag((short)248);
		SetSize((short)8);
		Data = new byte[GetSize()];

		Array.Copy(BitConverter.GetBytes(pPageBreak.RowIndex), 0, Data, 0, 2);
		Array.Copy(BitConverter.GetBytes(pPageBreak.ColumnIndex), 0, Data, 2, 2);
		Array.Copy(BitConverter.GetBytes(pPageBreak.SheetIndex), 0, Data, 6, 2);

	}

}
