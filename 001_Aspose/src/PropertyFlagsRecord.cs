/*
 * Builds a two-byte record with tag 216 whose first byte holds include-rows in bit 0,
 * include-columns in bit 1 and the group type from bit 2 up.
 */
using ni = Aspose.Cells.Cells;

internal sealed class PropertyFlagsRecord : TaggedBlock
{
	internal PropertyFlagsRecord(PivotGroupSettings settings)
	{
		SetTag(216);
		SetSize(2);
		this.Data = new byte[2];
		byte flags = 0;
		if (settings.IncludeRows)
		{
			flags |= 1;
		}
		if (settings.IncludeColumns)
		{
			flags |= 2;
		}
		int groupType = PivotValueConverter.GroupByTypeToInt(settings.GroupByType);
		// Rows and columns together with group type 3 give 1 | 2 | 12 = 15.
		flags |= (byte)(groupType << 2);
		this.Data[0] = flags;
	}
}
