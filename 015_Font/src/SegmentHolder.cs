/// <summary>
/// Holds a public array of byte array holders that starts as an empty array rather than null.
/// </summary>
internal sealed class SegmentHolder
{

	public ByteArrayHolder[] Segments;

	public SegmentHolder()
	{
		Segments = new ByteArrayHolder[0];
	}
}
