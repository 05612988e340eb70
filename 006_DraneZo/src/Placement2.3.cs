/// <summary>
/// Holds an integer rectangle plus an optional anchor that can be turned into a WebRegion.
/// </summary>
internal class Placement2
{
    private AnchorInfo anchor;

    public int Height;

    public int Width;

    public int X;

    public int Y;

    public Placement2(int x, int y, int width, int height)
    { this.X = x; this.Y = y; this.Width = width; this.Height = height; }

    public virtual AnchorInfo GetAnchor()
    { return this.anchor; }

    public virtual int GetHeight()
    { return this.Height; }

    public virtual int GetWidth()
    { return this.Width; }

    public virtual WebRegion CreateWeb()
    {
        // The region takes the same rectangle, and its anchor comes from the virtual GetAnchor, so
        // an override changes what the region receives.
        WebRegion r = new WebRegion(this.X, this.Y, this.Width, this.Height, 1, true);
        r.SetAnchor(this.GetAnchor());
        return r;
    }

    public virtual void SetAnchor(AnchorInfo v)
    { this.anchor = v; }
}
