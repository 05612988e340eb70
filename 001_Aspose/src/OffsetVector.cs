/// <summary>
/// Holds a sheet, row and column index. It can copy all three fields from another instance and
/// compares equal only when all three match.
/// </summary>
internal sealed class OffsetVector
{
	internal int SheetIndex;

	internal int RowIndex;

	internal int ColumnIndex;

	public OffsetVector()
	{
	}

	internal void CopyFrom(OffsetVector other)
	{
		SheetIndex = other.SheetIndex;
		RowIndex = other.RowIndex;
		ColumnIndex = other.ColumnIndex;
	}

	internal bool IsSameAs(OffsetVector other)
	{
		if (SheetIndex != other.SheetIndex)
		{
			return false;
		}
		if (RowIndex != other.RowIndex)
		{
			return false;
		}
		if (ColumnIndex != other.ColumnIndex)
		{
			return false;
		}
		return true;
	}
}
