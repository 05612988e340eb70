/// <summary>
/// Formats a path segment as its type letter alone, ignoring the options.
/// </summary>
internal sealed class PathSegTypeFormatter : FormatterBase<PathSegment> {
    public override string Format(PathSegment segment, xjs options)
    {
        return segment.PathSegTypeAsLetter;
    }
}
