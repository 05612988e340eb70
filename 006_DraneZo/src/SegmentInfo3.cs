/// <summary>
/// Immutable record of a segment's index array, its rectangle, and its byte offset and length.
/// </summary>
internal sealed class SegmentInfo3
{

public readonly int[] Indices;

public readonly IntRect Rect;

public readonly long Offset;

public readonly long Length;
public SegmentInfo3(int[] indices, long offset, long length, IntRect rect)
{
Indices = indices;
Offset = offset;
Length = length;
Rect = rect;
} // SegmentInfo3
} // SegmentInfo3
