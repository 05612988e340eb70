/// <summary>
/// Builds a record typed 259 with a nine-byte payload: sheet index low byte at 0, row at 1–2,
/// column at 5–6, the rest zero.
/// </summary>
internal sealed class HeaderEncoder : RecordBase
{
	internal HeaderEncoder(UShortTriplet position)
	{
		syh = 259;
		syg = new byte[9];
		System.Array.Copy(System.BitConverter.GetBytes(position.SheetIndex), 0, syg, 0, 1);
		System.Array.Copy(System.BitConverter.GetBytes(position.RowIndex), 0, syg, 1, 2);
		System.Array.Copy(System.BitConverter.GetBytes(position.ColumnIndex), 0, syg, 5, 2);
	}
}
