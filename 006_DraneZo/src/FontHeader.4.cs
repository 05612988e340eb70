/// <summary>
/// Mutable holder of a font's family and subfamily names, integer metrics and style values, plus
/// Version, Length, Offset and Padding fields. All fields are public and start at 0 or null.
/// </summary>
internal sealed class FontHeader
{
    public int Ascent;
    public string FamilyName;
    public string SubFamilyName;
    public int Weight;
    public int Width;
    public int Slope;
    public int Flags;
    public int Version;
    public int Length;
    public int Offset;
    public int Padding;
    public int CapHeight;
    public int Descent;
    public int Leading;
    public int Tracking;
    public int XHeight;
    public int Baseline;
    public int Extent;
}
