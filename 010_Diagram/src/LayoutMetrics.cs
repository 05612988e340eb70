/// <summary>
/// Plain holder for a layout box: a signed x and y origin, an unsigned width and height, and
/// unsigned unit counts per axis. It has no checks or derived values.
/// </summary>
internal sealed class LayoutMetrics
{
    /// <summary>
    /// The origin may be negative, but the four size and unit values cannot.
    /// </summary>
    private int x;
    private int y;
    private uint width;
    private uint height;
    private uint unitsX;
    private uint unitsY;
    public LayoutMetrics()
    {
    }
    public int GetX()
    {
        return x;
    }
    public void SetX(int value)
    {
        x = value;
    }
    public int GetY()
    {
        return y;
    }
    public void SetY(int value)
    {
        y = value;
    }
    public uint GetWidth()
    {
        return width;
    }
    public void SetWidth(uint value)
    {
        width = value;
    }
    public uint GetHeight()
    {
        return height;
    }
    public void SetHeight(uint value)
    {
        height = value;
    }
    public uint GetUnitsX()
    {
        return unitsX;
    }
    public void SetUnitsX(uint value)
    {
        unitsX = value;
    }
    public uint GetUnitsY()
    {
        return unitsY;
    }
    public void SetUnitsY(uint value)
    {
        unitsY = value;
    }
}
