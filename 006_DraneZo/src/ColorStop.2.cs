/// <summary>
/// Pairs a numeric offset with a color, held in two public mutable fields.
/// </summary>
internal sealed class ColorStop
{
    public double Offset;
    public IColor Color;
}
