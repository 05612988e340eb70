/// <summary>
/// Abstract base whose subclasses render an array of path segments.
/// </summary>
internal abstract class SegmentRenderer
{
    internal abstract void RenderSegments(PathSegment[] segments);
    
    protected SegmentRenderer() {
    }
}
