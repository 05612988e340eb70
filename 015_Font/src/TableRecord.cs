/// <summary>
/// Mutable record pairing a name and a long position with a TableData. The constructor creates an
/// empty TableData, so GetTable returns null only after SetTable(null).
/// </summary>
internal sealed class TableRecord
{
	private long position;

	private string name;

	private TableData table;

	public TableRecord()
	{
		this.table = new TableData();
	}

	public long GetPosition()
	{
		return this.position;
	}

	public void SetPosition(long value)
	{
		this.position = value;
	}

	public string GetName()
	{
		return this.name;
	}

	public void SetName(string value)
	{
		this.name = value;
	}

	public TableData GetTable()
	{
		return this.table;
	}

	public void SetTable(TableData value)
	{
		this.table = value;
	}
}
