/// <summary>
/// Fills an 18-byte payload from a column: its index, the start and extpix values, an encoded width
/// and a flag word.
/// </summary>
internal sealed class ColumnInfoRecord3 : RecordBase
{
	internal ColumnInfoRecord3()
	{
		syh = 0x3C;
	}

	internal void WriteColumnInfo(Aspose.Cells.Column column, int start, int end, int extpix)
	{
		syg = new byte[18];
		ValueConverter.WriteInt32(syg, 0, column.Index);
		ValueConverter.WriteInt32(syg, 4, start);
		// Example: width 8.43 with end 5 gives (int)(2158.08 + 5 + 0.5) = 2163; widths below 1 are
		// scaled by end + 256 instead.
		ValueConverter.WriteInt32(syg, 8, (column.Width >= 1.0) ? ((int)(column.Width * 256.0 + (double)end + 0.5)) : ((int)(column.Width * ((double)end + 256.0) + 0.5)));
		ValueConverter.WriteInt32(syg, 12, extpix);
		short num = 0;
		if (column.IsHidden)
		{
			num |= 1;
		}
		if (column.ccvn() > 0)
		{
			num |= (short)(column.ccvn() << 8);
		}
		if (column.IsCollapsed)
		{
			num |= 0x1000;
		}
		num |= 2;
		ValueConverter.WriteInt16(syg, 16, num);
	}
}
