/// <summary>
/// A plain record for a named grid. The constructor sets its kind, width, height, count and stride.
/// Offset and Position are not set there and stay zero until callers assign them.
/// </summary>
internal sealed class GridDescriptor
{
    public GridDescriptor(int kind, string name, int width, int height, int count, int stride)
    {
        this.Kind = kind;
        this.Name = name;
        this.Width = width;
        this.Height = height;
        this.Count = count;
        this.Stride = stride;
    }

    internal int Kind;

    internal int Offset;

    internal string Name;

    internal int Width;

    internal int Height;

    internal int Count;

    internal int Stride;

    public int Position;
}
