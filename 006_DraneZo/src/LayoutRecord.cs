/// <summary>
/// Mutable record of an id, name, text, integer edges and size, plus layout numbers such as kind,
/// weight, order, offset, length, level, padding, spacing and margin.
/// </summary>
internal sealed class LayoutRecord
{
    public int Id;
    public string Name;
    public string Text;
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    /// <summary>
    /// Width and Height are separate fields, and nothing here keeps them in step with the edge
    /// values.
    /// </summary>
    public int Width;
    public int Height;
    public int Kind;
    public int Weight;
    public int Order;
    public int Offset;
    public int Length;
    public int Level;
    public int Padding;
    public int Spacing;
    public int Margin;
}
