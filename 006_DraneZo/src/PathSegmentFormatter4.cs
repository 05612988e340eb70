/// <summary>
/// Writes a horizontal line segment as its segment letter and its X value, formatted by
/// ConverterRegistry, through a lookup format string.
/// </summary>
internal sealed class PathSegmentFormatter4 : TypedSerializerBase<HorizontalLineSegment> {
    public override string Serialize(HorizontalLineSegment segment, FormatProvider provider) {
        return string.Format(StringTable5.Lookup(-844747238), segment.PathSegTypeAsLetter, ConverterRegistry.FormatValue<float>(segment.X));
    }
}
