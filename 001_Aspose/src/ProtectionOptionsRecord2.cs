/*
 * Builds a 66-byte record with type code 535 from a Protection object. The first two bytes come
 * from protection.cgvv(), and WriteProtectionFlags sets one byte for each option. The flag writer
 * takes an offset and returns the position just past its 66 bytes, so it can also fill a larger
 * buffer.
 */
using System;
using Aspose.Cells;

internal sealed class ProtectionOptionsRecord2 : RecordBase
{
	internal ProtectionOptionsRecord2(Protection protection)
	{
		syh = 535;
		syg = new byte[66];
		Array.Copy(BitConverter.GetBytes(protection.cgvv()), 0, syg, 0, 2);
		WriteProtectionFlags(protection, syg, 0);
	}

	internal static int WriteProtectionFlags(Protection protection, byte[] data, int offset)
	{
		// Flags sit 4 bytes apart starting at offset + 2, and only set bytes are written, so the
		// buffer must start zeroed. This first flag is inverted: it is set when editing content is
		// not allowed, while every later flag is set when its option is allowed.
		if (!protection.AllowEditingContent)
		{
			data[2 + offset] = 1;
		}
		if (protection.AllowEditingObject)
		{
			data[6 + offset] = 1;
		}
		if (protection.AllowEditingScenario)
		{
			data[10 + offset] = 1;
		}
		if (protection.AllowFormattingCell)
		{
			data[14 + offset] = 1;
		}
		if (protection.AllowFormattingColumn)
		{
			data[18 + offset] = 1;
		}
		if (protection.AllowFormattingRow)
		{
			data[22 + offset] = 1;
		}
		if (protection.AllowInsertingColumn)
		{
			data[26 + offset] = 1;
		}
		if (protection.AllowInsertingRow)
		{
			data[30 + offset] = 1;
		}
		if (protection.AllowInsertingHyperlink)
		{
			data[34 + offset] = 1;
		}
		if (protection.AllowDeletingColumn)
		{
			data[38 + offset] = 1;
		}
		if (protection.AllowDeletingRow)
		{
			data[42 + offset] = 1;
		}
		if (protection.AllowSelectingLockedCell)
		{
			data[46 + offset] = 1;
		}
		if (protection.AllowSorting)
		{
			data[50 + offset] = 1;
		}
		if (protection.AllowFiltering)
		{
			data[54 + offset] = 1;
		}
		if (protection.AllowUsingPivotTable)
		{
			data[58 + offset] = 1;
		}
		if (protection.AllowSelectingUnlockedCell)
		{
			data[62 + offset] = 1;
		}
		return 66 + offset;
	}
}
