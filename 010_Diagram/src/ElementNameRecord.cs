/// <summary>
/// A FormattedRecord read from a buffer position under a parent resolver, whose format template is
/// "GeomTab".
/// </summary>
internal sealed class ElementNameRecord
    : FormattedRecord
{
    public ElementNameRecord(byte[] buf, int pos, ShapeTextResolver parent)
        : base(buf, pos, parent)
    { }

    [System.Runtime.CompilerServices.SpecialName]
    protected override string GetFormatTemplate()
    {
        return "GeomTab";
    }
}
