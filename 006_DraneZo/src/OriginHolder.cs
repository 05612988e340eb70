/// <summary>
/// Holds a width and height that can be copied from another viewport and later overwritten, while
/// vendor and version are always empty.
/// </summary>
internal sealed class OriginHolder : IViewportInfo
{
    private int width;
    private int height;

    public OriginHolder()
    {
        width = 0;
        height = 0;
    }

    public OriginHolder(IViewportInfo other)
    {
        // Copies the two sizes once, so later changes to the other object are not seen here.
        width = other.GetWidth();
        height = other.GetHeight();
    }

    public void SetOriginX(int value)
    {
        // The X setter writes the width that GetWidth returns.
        width = value;
    }

    public void SetOriginY(int value)
    {
        // The Y setter writes the height that GetHeight returns.
        height = value;
    }

    public int GetWidth()
    {
        return width;
    }

    public int GetHeight()
    {
        return height;
    }

    public string GetVendor()
    {
        return string.Empty;
    }

    public string GetVersion()
    {
        return string.Empty;
    }
}
