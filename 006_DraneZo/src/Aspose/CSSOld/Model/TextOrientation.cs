namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists glyph orientations, MixedRight at 0 through UseGlyphOrientation at 5.
    /// </summary>
    internal enum TextOrientation
    {
        MixedRight,
        Upright,
        SidewaysRight,
        SidewaysLeft,
        Sideways,
        UseGlyphOrientation,
    }
}
