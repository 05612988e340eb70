/// <summary>
/// Stores a range as start and end corners in long coordinates, set only by the constructor since
/// the setters are private. The constructor chains to this() so all fields are zeroed before it
/// calls instance setters, which a struct requires before it can use this.
/// </summary>
internal struct Extent
{
    private long startX;

    private long startY;

    private long endX;

    private long endY;

    public Extent(long startX, long startY, long endX, long endY)
        : this()
    {
        this.SetStartX(startX);
        this.SetStartY(startY);
        this.SetEndX(endX);
        this.SetEndY(endY);
    }

    internal long StartX()
    {
        return this.startX;
    }

    private void SetStartX(long value)
    {
        this.startX = value;
    }

    internal long StartY()
    {
        return this.startY;
    }

    private void SetStartY(long value)
    {
        this.startY = value;
    }

    internal long EndX()
    {
        return this.endX;
    }

    private void SetEndX(long value)
    {
        this.endX = value;
    }

    internal long EndY()
    {
        return this.endY;
    }

    private void SetEndY(long value)
    {
        this.endY = value;
    }
}
