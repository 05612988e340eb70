/// <summary>
/// Holds three 16-bit row, column and sheet indexes; CopyFrom overwrites all three from another
/// instance.
/// </summary>
internal sealed class UShortTriplet
{
	internal ushort RowIndex;

	internal ushort ColumnIndex;

	internal ushort SheetIndex;

	public UShortTriplet()
	{
	}

	internal void CopyFrom(UShortTriplet source)
	{
		RowIndex = source.RowIndex;
		ColumnIndex = source.ColumnIndex;
		SheetIndex = source.SheetIndex;
	}
}
