/// <summary>
/// Mutable record of a font's flags, name and family plus integer metrics: weight, ascent, descent,
/// cap and x height, stem widths, italic angle, bounding box and widths. Nothing here validates the
/// values.
/// </summary>
internal sealed class FontDescriptorData {
    public int Flags;
    public string FontName;
    public string FamilyName;
    public int Weight;
    public int Ascent;
    public int Descent;
    public int CapHeight;
    public int XHeight;
    public int StemV;
    public int StemH;
    public int ItalicAngle;
    public int MinX;
    public int MinY;
    public int MaxX;
    public int MaxY;
    public int AvgWidth;
    public int MissingWidth;
    public int MaxWidth;
}
