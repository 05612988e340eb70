/// <summary>
/// Base for pen line styles that keeps the start cap, end cap and cap style, leaves applying the
/// style to a pen and cloning to subclasses, and offers CopyTo for those clones. ToLineCap maps the
/// cap style to a System.Drawing line cap.
/// </summary>
internal abstract class LineStyle2
{
    private LineEnding startCap;
    private LineEndStyle capStyle;
    private LineEnding endCap;

    public abstract void Apply(PenSettings pen);

    public abstract LineStyle2 Clone();

    protected void CopyTo(LineStyle2 instance)
    {
        // Copies only the three cap fields; subclass fields must be copied by the subclass.
        instance.SetStartCap(this.GetStartCap());
        instance.SetEndCap(this.GetEndCap());
        instance.SetCapStyle(this.GetCapStyle());
    }

    protected System.Drawing.Drawing2D.LineCap ToLineCap()
    {
        // Three arrow-like styles all map to ArrowAnchor. Any style not listed throws
        // ArgumentOutOfRangeException.
        switch (this.GetCapStyle())
        {
            case LineEndStyle.Solid:
                return System.Drawing.Drawing2D.LineCap.Flat;
            case LineEndStyle.Open:
                return System.Drawing.Drawing2D.LineCap.DiamondAnchor;
            case LineEndStyle.Round:
                return System.Drawing.Drawing2D.LineCap.RoundAnchor;
            case LineEndStyle.OpenArrow:
            case LineEndStyle.ClosedArrow:
            case LineEndStyle.InnerLines:
                return System.Drawing.Drawing2D.LineCap.ArrowAnchor;
        }

        throw new System.ArgumentOutOfRangeException();
    }

    public LineEnding GetStartCap()
    {
        return this.startCap;
    }

    public void SetStartCap(LineEnding paint)
    {
        startCap = paint;
    }

    public LineEnding GetEndCap()
    {
        return this.endCap;
    }

    public void SetEndCap(LineEnding paint)
    {
        endCap = paint;
    }

    public LineEndStyle GetCapStyle()
    {
        return this.capStyle;
    }

    public void SetCapStyle(LineEndStyle kind)
    {
        capStyle = kind;
    }
}
