/*
 * Serializes pivot grouping settings into a 26-byte payload of record type 223: a group-by code
 * byte, a flag byte, then start, end and interval as 8-byte values.
 */
namespace Aspose.Cells;

using System;
using Aspose.Cells.Pivot;

internal sealed class PivotGroupingRecord : RecordBase
{
	internal PivotGroupingRecord(PivotGroupingState state)
	{
		PivotGroupSettings settings = state.RangeSettings;
		RecordType2 = 223;
		Payload = new byte[26];
		Payload[0] = (byte)FormatCodeConverter.PivotGroupByToCode(settings.GroupByType);
		// Bit 0 marks rows, bit 1 marks columns, and bit 2 is set for every group-by type except
		// RangeOfValues. For example, rows only with a non-range type gives 5.
		byte flags = 0;
		if (settings.IncludeRows)
		{
			flags = (byte)(flags | 1u);
		}
		if (settings.IncludeColumns)
		{
			flags = (byte)(flags | 2u);
		}
		if (settings.GroupByType != PivotGroupByType.RangeOfValues)
		{
			flags = (byte)(flags | 4u);
		}
		Payload[1] = flags;
		// BitConverter uses the machine's byte order. The three values fill offsets 2, 10 and 18,
		// ending exactly at byte 26.
		Array.Copy(BitConverter.GetBytes(settings.Start), 0, Payload, 2, 8);
		Array.Copy(BitConverter.GetBytes(settings.End), 0, Payload, 10, 8);
		Array.Copy(BitConverter.GetBytes(settings.Interval), 0, Payload, 18, 8);
	}
}
