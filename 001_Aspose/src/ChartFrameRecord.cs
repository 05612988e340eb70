/*
 * Serializes an anchored area into a 33-byte body: bytes 0–15 hold the cell area, 16–23 a row and
 * column, 24–31 a second row and column, and byte 32 a set of flags.
 */
using System;

internal sealed class ChartFrameRecord : RecordBase
{
	internal ChartFrameRecord(AnchoredArea area)
	{
		syh = 428;
		syg = new byte[33];
		int offset = 0;
		BinaryRecordCodec.WriteCellArea(area.bmva(), syg, offset);
		offset += 16;

		int row = area.FirstRow;
		int column = area.FirstColumn;
		// An area that is end-anchored but not top-anchored stores its last row and column here
		// instead of its first.
		if (!area.IsTopAnchored() && area.IsEndAnchored())
		{
			row = area.LastRow;
			column = area.LastColumn;
		}
		Array.Copy(BitConverter.GetBytes(row), 0, syg, offset, 4);
		Array.Copy(BitConverter.GetBytes(column), 0, syg, offset + 4, 4);
		offset += 8;

		if (area.IsTopAnchored())
		{
			Array.Copy(BitConverter.GetBytes(area.LastRow), 0, syg, offset, 4);
			Array.Copy(BitConverter.GetBytes(area.LastColumn), 0, syg, offset + 4, 4);
		}
		offset += 8;

		byte flags = 0;
		if (area.IsStartAnchored())
		{
			flags |= 1;
		}
		if (area.IsTopAnchored())
		{
			flags |= 2;
		}
		if (area.IsRowLocked())
		{
			flags |= 4;
		}
		if (area.IsColumnLocked())
		{
			flags |= 8;
		}
		if (area.IsAbsoluteStart())
		{
			flags |= 16;
		}
		syg[offset] = flags;
	}
}
