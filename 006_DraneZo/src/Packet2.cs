/// <summary>
/// Value type holding a title, an author and a byte array. Setters called on a copy leave the
/// original unchanged, while the array itself is stored by reference.
/// </summary>
internal struct Packet2
{
	private string title;

	private string author;

	private byte[] data;

	public readonly string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public readonly string GetAuthor()
	{
		return author;
	}

	public void SetAuthor(string value)
	{
		author = value;
	}

	public readonly byte[] GetData()
	{
		return data;
	}

	public void SetData(byte[] value)
	{
		data = value;
	}
}
