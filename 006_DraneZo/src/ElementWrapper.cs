/// <summary>
/// Builds a horizontal absolute line-to segment from the first parsed argument.
/// </summary>
internal sealed class ElementWrapper : PathSegmentParser
{
    protected override PathSegment CreateNode()
    {
        return new PathSegLinetoHorizontalAbs(this.Arguments[0]);
    }
}
