internal sealed class GlyphWidthTable
{
    /// <summary>
    /// The width index is the kind's numeric value, so a kind outside 0 to 5 throws.
    /// </summary>
    private static int[] glyphWidths = { 1, 2, 3, 4, 6, 5 };

    public static int GetGlyphWidth(FillKind2 kind)
    {
        return glyphWidths[(int)kind];
    }
}
