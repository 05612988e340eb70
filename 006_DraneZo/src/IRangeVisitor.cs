/// <summary>
/// Bounds check that tests a GlyphRunBuilder2 for a match, or matches a range from a ref position
/// within a limit.
/// </summary>
internal interface IRangeVisitor : IBoundsCheck {
    bool HasMatch(GlyphRunBuilder2 builder);
    bool TryMatchRange(GlyphRunBuilder2 builder, ref int position, int limit);
}
