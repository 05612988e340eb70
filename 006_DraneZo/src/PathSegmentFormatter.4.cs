/// <summary>
/// Fills a string-table template with a comma, the segment's type letter, and its X and Y
/// coordinates, each passed through NumberFormatter.
/// </summary>
internal sealed class PathSegmentFormatter : FormatterBase<PathSegment> {
    public override string FormatPathSegment(PathSegment segment, FormatProvider provider) {
        return string.Format(StringTable.cpps(-1037003659),
        new object[4] {
            ',',  segment.PathSegTypeAsLetter,
            NumberFormatter.azzo(segment.X),  NumberFormatter.azzo(segment.Y)
        });
    }
}
