/// <summary>
/// Renders a path segment as text by passing a comma, the segment's letter and its formatted X and
/// Y to a format string from StringTable2.
/// </summary>
internal sealed class PathSegmentFormatter : SegmentFormatterBase<PathSegment>
{
    public override string FormatSegment(
      PathSegment svgpathSeg,
      FormatProvider formatProvider)
    {
        return string.Format(StringTable2.GetString(734604311), (object) (char) 44, (object) svgpathSeg.PathSegTypeAsLetter, (object) TextFormatter.Format<float>(svgpathSeg.X), (object) TextFormatter.Format<float>(svgpathSeg.Y));
    }
}
