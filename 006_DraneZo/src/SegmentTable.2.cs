/// <summary>
/// Block holding an array of ushort codes and an array of segments.
/// </summary>
internal sealed class SegmentTable : BaseBlock
{
	public ushort[] Codes;

	public Segment[] Segments;
}
