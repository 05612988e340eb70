/// <summary>
/// Formats a horizontal line segment from its type letter and its formatted X value through a
/// string-table format.
/// </summary>
internal sealed class PathSegmentFormatter : FormatterBase<HorizontalLineSegment>
{
    public override string Format(HorizontalLineSegment element, FormatContext context)
    {
        return string.Format(StringTable2.GetString2(2122314508), element.PathSegTypeAsLetter,
                             FloatFormatter2.Format<float>(element.X));
    }
}
