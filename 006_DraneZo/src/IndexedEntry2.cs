/// <summary>
/// Its name is always "Page".
/// </summary>
internal sealed class IndexedEntry2 : NamedEntry2
{
	private GlyphRangeTable owner;

	private ushort index;

	private SegmentRecord context;

	public GlyphRangeTable GetOwner()
	{
		return owner;
	}

	public SegmentRecord GetContext()
	{
		return context;
	}

	public ushort GetIndex()
	{
		return index;
	}

	internal override string GetName()
	{
		return "Page";
	}
}
