/// <summary>
/// Carries a content item's info, size and name through getter/setter pairs; the constructor
/// supplies a new ContentInfo, so Content() returns an object until a setter replaces it.
/// </summary>
internal sealed class ContentRecord
{
	public ContentRecord()
	{
		this.content = new ContentInfo();
	}

	public ContentInfo Content()
	{
		return this.content;
	}

	public void Content(ContentInfo value)
	{
		this.content = value;
	}

	public long Size()
	{
		return this.size;
	}

	public void Size(long value)
	{
		this.size = value;
	}

	public string Name()
	{
		return this.name;
	}

	public void Name(string value)
	{
		this.name = value;
	}

	private ContentInfo content;

	/// <summary>
	/// Size starts at zero and name at null until their setters run.
	/// </summary>
	private long size;

	private string name;
}
