/// <summary>
/// Mutable value type holding an integer X and Y position with an 8-bit Alpha.
/// </summary>
internal struct ColorSample {
    public int X;
    public int Y;
    public byte Alpha;
}
