/*
 * Builds a two-byte chart record whose first byte starts with its low four bits set, then clears
 * bit 0, 1, 2 or 3 for each border or legend-key option that is off.
 */
using Aspose.Cells.Charts;

internal sealed class ChartDataTableRecord : TaggedBlock
{
	internal ChartDataTableRecord()
	{
		SetTag((short)4195);
		SetSize(2);
		Data = new byte[2];
		Data[0] = 15;
	}

	internal void ApplyBorders(ChartDataTable table)
	{
		if (!table.HasHorizontalBorder)
		{
			Data[0] &= 254;
		}
		if (!table.HasVerticalBorder)
		{
			Data[0] &= 253;
		}
		if (!table.HasOutlineBorder)
		{
			Data[0] &= 251;
		}
		if (!table.ShowLegendKey)
		{
			Data[0] &= 7;
		}
	}
}
