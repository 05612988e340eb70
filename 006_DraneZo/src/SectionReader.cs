/// <summary>
/// Keeps a ContentNode7 source and passes the fixed values 1 and 19 to the Pair6 base.
/// </summary>
internal sealed class SectionReader : Pair6
{
	private ContentNode7 source;

	public SectionReader(ContentNode7 source) : base(1, 19)
	{
		this.source = source;
	}

	public ContentNode7 GetSource()
	{
		return this.source;
	}
}
