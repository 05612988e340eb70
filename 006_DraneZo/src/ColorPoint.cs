/// <summary>
/// Plain mutable value type with integer X and Y coordinates and a one-byte weight from 0 to 255.
/// </summary>
internal struct ColorPoint
{
    public int X;
    public int Y;
    public byte Weight;
}
