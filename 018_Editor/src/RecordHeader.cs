/// <summary>
/// Holds a record's id, name, length and value collection as mutable fields, each read and written
/// through a same-named method pair; the constructor starts Values with an empty ValueCollection
/// rather than null.
/// </summary>
internal sealed class RecordHeader
{
	private long id;

	private string name;

	private ValueCollection values;

	private long length;

	public RecordHeader()
	{
		this.values = new ValueCollection();
	}

	public long Id()
	{
		return this.id;
	}

	public void Id(long value)
	{
		this.id = value;
	}

	public string Name()
	{
		return this.name;
	}

	public void Name(string value)
	{
		this.name = value;
	}

	public ValueCollection Values()
	{
		return this.values;
	}

	public void Values(ValueCollection value)
	{
		this.values = value;
	}

	public long Length()
	{
		return this.length;
	}

	public void Length(long value)
	{
		this.length = value;
	}
}
