/// <summary>
/// A mutable box with an int position, size and depth, a label, and a link to its parent box.
/// </summary>
internal sealed class LayoutBox {
    public int X;
    public int Y;
    public int Width;
    public int Height;
    public int Depth;
    public string Label;
    public LayoutBox Parent;
}
