internal sealed partial class DelegatingStyle : EvaluatorBase
{
    /// <summary>
    /// The wrapped paint that colour resolution, Receive and CreateCopy all forward to; it stays
    /// null until it is set or GetInner first runs.
    /// </summary>
    private IPathSegments inner;
    public DelegatingStyle(IPathSegments a)
    {
        inner = a;
    }
    public override ScaledSource GetDefaultValue(RenderContext6 a)
    {
        return new SolidFillBrush(ResolveColor(a));
    }
    public override void Receive(IPathSegments a)
    {
        GetInner().Receive(a);
    }
    public override EvaluatorBase CreateCopy()
    {
        DelegatingStyle a = new DelegatingStyle();
        // The copy is given GetInner().Duplicate(), so an unset inner paint is first replaced by a
        // SolidColorPaint and then duplicated.
        a.SetInner(GetInner().Duplicate());
        return a;
    }
    public override ColorValue9 ResolveColor(RenderContext6 a)
    {
        // Needs both the palette and the layout from the context; GetDefaultValue wraps this same
        // colour in a SolidFillBrush.
        return GetInner().Transform(a.GetPalette(), a.GetLayout());
    }
    public IPathSegments GetInner()
    {
        if (inner == null)
        {
            inner = new SolidColorPaint();
        }
        return inner;
    }
    public void SetInner(IPathSegments a)
    {
        inner = a;
    }
}
