/*
 * Serializes an OLAP KPI into a record with identifier 271: one flag byte naming the optional
 * strings that follow, then the strings themselves. uniqueName, caption and value are always
 * written. displayFolder, measureGroup, parent, goal, status, trend, weight and time are written
 * only when non-null, each setting its own bit from 1 to 0x80. The size pass and the write pass
 * must keep the same order.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginPCDKPIRecord : XlsbRecord
	{
		internal BrtBeginPCDKPIRecord(PivotOlapKpi kpi)
		{
			identifier = 271;
			// Starts at 1 for the flag byte; every string adds a 4-byte prefix and 2 bytes per
			// character.
			int num = 1;
			int num2 = 0;
			num += 4 + kpi.uniqueName.Length * 2;
			num += 4 + kpi.caption.Length * 2;
			if (kpi.displayFolder != null)
			{
				num2 |= 1;
				num += 4 + kpi.displayFolder.Length * 2;
			}
			if (kpi.measureGroup != null)
			{
				num2 |= 2;
				num += 4 + kpi.measureGroup.Length * 2;
			}
			if (kpi.parent != null)
			{
				num2 |= 4;
				num += 4 + kpi.parent.Length * 2;
			}
			// value has no flag bit, is required, and sits between parent and goal in the write
			// order.
			num += 4 + kpi.value.Length * 2;
			if (kpi.goal != null)
			{
				num2 |= 8;
				num += 4 + kpi.goal.Length * 2;
			}
			if (kpi.status != null)
			{
				num2 |= 0x10;
				num += 4 + kpi.status.Length * 2;
			}
			if (kpi.trend != null)
			{
				num2 |= 0x20;
				num += 4 + kpi.trend.Length * 2;
			}
			if (kpi.weight != null)
			{
				num2 |= 0x40;
				num += 4 + kpi.weight.Length * 2;
			}
			if (kpi.time != null)
			{
				num2 |= 0x80;
				num += 4 + kpi.time.Length * 2;
			}
			// The flag fits one byte because the highest bit used is 0x80.
			byte[] array = (data = new byte[num]);
			array[0] = (byte)num2;
			int pos = 1;
			pos = XlsbHelper.WriteXLWideString(array, pos, kpi.uniqueName);
			pos = XlsbHelper.WriteXLWideString(array, pos, kpi.caption);
			if (kpi.displayFolder != null)
			{
				pos = XlsbHelper.WriteXLWideString(array, pos, kpi.displayFolder);
			}
			if (kpi.measureGroup != null)
			{
				pos = XlsbHelper.WriteXLWideString(array, pos, kpi.measureGroup);
			}
			if (kpi.parent != null)
			{
				pos = XlsbHelper.WriteXLWideString(array, pos, kpi.parent);
			}
			pos = XlsbHelper.WriteXLWideString(array, pos, kpi.value);
			if (kpi.goal != null)
			{
				pos = XlsbHelper.WriteXLWideString(array, pos, kpi.goal);
			}
			if (kpi.status != null)
			{
				pos = XlsbHelper.WriteXLWideString(array, pos, kpi.status);
			}
			if (kpi.trend != null)
			{
				pos = XlsbHelper.WriteXLWideString(array, pos, kpi.trend);
			}
			if (kpi.weight != null)
			{
				pos = XlsbHelper.WriteXLWideString(array, pos, kpi.weight);
			}
			if (kpi.time != null)
			{
				pos = XlsbHelper.WriteXLWideString(array, pos, kpi.time);
			}
		}
	}
}
