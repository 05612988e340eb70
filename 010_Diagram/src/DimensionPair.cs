/// <summary>
/// Mutable pair of integer width and height. The constructor routes through the setters, which keep
/// any value as given, including zero and negatives.
/// </summary>
internal sealed class DimensionPair
{
    public DimensionPair(int width, int height)
    {
        this.SetWidth(width);
        this.SetHeight(height);
    }

    public int GetWidth()
    {
        return this.width;
    }

    public void SetWidth(int width)
    {
        this.width = width;
    }

    public int GetHeight()
    {
        return this.height;
    }

    public void SetHeight(int height)
    {
        this.height = height;
    }

    private int width;

    private int height;
}
