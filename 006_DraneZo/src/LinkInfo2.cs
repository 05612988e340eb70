/// <summary>
/// Groups two ColorValue9 values and a BorderStyle2 in public mutable fields; the shorter
/// constructors chain to the full one and leave the omitted values null.
/// </summary>
internal sealed class LinkInfo2
{
    public ColorValue9 first;
    public ColorValue9 second;
    public BorderStyle2 style;
    public LinkInfo2(ColorValue9 firstValue, ColorValue9 secondValue, BorderStyle2 styleValue)
    {
        first = firstValue;
        second = secondValue;
        style = styleValue;
    }
    public LinkInfo2(ColorValue9 firstValue, ColorValue9 secondValue) : this(firstValue, secondValue, null)
    {
    }
    public LinkInfo2(ColorValue9 firstValue) : this(firstValue, null, null)
    {
    }
}
