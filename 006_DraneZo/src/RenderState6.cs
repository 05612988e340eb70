/// <summary>
/// Holds a kei source, two integer anchor coordinates and two integer extents, each behind a plain
/// get/set pair with no validation or derived state. Every value stays null or zero until its
/// setter is called.
/// </summary>
internal sealed class RenderState6
{
    private kei source;

    private int anchorX;

    private int anchorY;

    private int extentX;

    private int extentY;

    internal kei GetSource()
    {
        return source;
    }

    internal void SetSource(kei value)
    {
        source = value;
    }

    internal int GetAnchorX()
    {
        return anchorX;
    }

    internal void SetAnchorX(int value)
    {
        anchorX = value;
    }

    internal int GetAnchorY()
    {
        return anchorY;
    }

    internal void SetAnchorY(int value)
    {
        anchorY = value;
    }

    internal int GetExtentX()
    {
        return extentX;
    }

    internal void SetExtentX(int value)
    {
        extentX = value;
    }

    internal int GetExtentY()
    {
        return extentY;
    }

    internal void SetExtentY(int value)
    {
        extentY = value;
    }
}
