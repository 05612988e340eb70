/// <summary>
/// Holds a rectangle as an origin and a size, both starting at Dimension(0d), with getters, setters
/// and a Clone.
/// </summary>
internal sealed class Bounds
{
    private Dimension origin = new Dimension(0d);

    private Dimension size = new Dimension(0d);

    public Bounds() { }

    public Dimension GetOrigin()
    {
        return origin;
    }

    public void SetOrigin(Dimension value)
    {
        origin = value;
    }

    public Dimension GetSize()
    {
        return size;
    }

    public void SetSize(Dimension value)
    {
        size = value;
    }

    /// <summary>
    /// Clone builds a new Bounds from the current values, so setting origin or size on one
    /// afterwards leaves the other unchanged.
    /// </summary>
    public Bounds Clone()
    {
        Bounds clone = new Bounds();
        clone.SetSize(GetSize());
        clone.SetOrigin(GetOrigin());
        return clone;
    }
}
