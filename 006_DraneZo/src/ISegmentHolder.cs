/// <summary>
/// Gets an IPathCursor segment, and sets one, returning an IPathCursor.
/// </summary>
[ElementKind(ApiLevel.Extended)]
internal interface ISegmentHolder
{
    IPathCursor GetSegment();
    IPathCursor SetSegment(IPathCursor p0);
}
