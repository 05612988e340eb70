/// <summary>
/// Writes a 14-byte dimension body under tag 512: first row, row limit, first column, column limit
/// and a zero ushort, with both limits stored one past the last index.
/// </summary>
internal sealed class DimensionRecord : TaggedBlock
{
	private int firstRow;

	private int rowLimit;

	private ushort firstColumn;

	private ushort columnLimit;

	internal DimensionRecord()
	{
		this.SetTag(512);
		this.SetSize(14);
	}

	internal void SetRange(int firstRow, int lastRow, ushort firstColumn, ushort lastColumn)
	{
		this.firstRow = firstRow;
		// Limits are exclusive, so lastRow 9 is stored as 10.
		this.rowLimit = lastRow + 1;
		this.firstColumn = firstColumn;
		this.columnLimit = (ushort)(lastColumn + 1);
	}

	internal override void Serialize(BinaryStreamWriter writer)
	{
		writer.WriteShort(this.GetTag());
		writer.WriteShort(this.GetSize());
		writer.WriteInt(this.firstRow);
		writer.WriteInt(this.rowLimit);
		writer.WriteUShort(this.firstColumn);
		writer.WriteUShort(this.columnLimit);
		writer.WriteUShort(0);
	}
}
