/// <summary>
/// Sealed record of font descriptor data, held as public mutable fields: an integer Id, Name and
/// FamilyName strings, and fifteen integer fields for version, flags, weight, width, style,
/// vertical metrics, italic angle, and underline and strikeout geometry.
/// </summary>
internal sealed class FontDescriptorRecord
{
    public int Id;
    public string Name;
    public string FamilyName;
    public int Version;
    public int Flags;
    public int Weight;
    public int Width;
    public int Style;
    public int Ascent;
    public int Descent;
    public int LineGap;
    public int CapHeight;
    public int XHeight;
    public int ItalicAngle;
    public int UnderlinePosition;
    public int UnderlineThickness;
    public int StrikeoutPosition;
    public int StrikeoutSize;
}
