// File: PathSegmentFormatter6.cs
internal sealed class PathSegmentFormatter6 : TypedSerializerBase<VerticalLineSegment>
{
    /// <summary>
    /// Formats the segment's letter and its Y value, converted by ConverterRegistry, through a
    /// table format string.
    /// </summary>
    public override string Format(VerticalLineSegment segment, FormatProvider provider)
    {
        return string.Format(StringTable5.Lookup(-844747238), segment.PathSegTypeAsLetter, ConverterRegistry.FormatValue(segment.Y));
    }
}
