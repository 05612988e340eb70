/// <summary>
/// Renders a placed element into a node by handing this renderer and a bounding rectangle to a
/// Painter built from the context's font catalog. It also holds a palette, a draw state and a
/// refresh flag for callers to read and set.
/// </summary>
internal sealed class LayoutRenderer
{
    private ContextHolder14 drawState;

    private ElementGeometry palette;

    private bool needsRefresh;

    public Node5 RenderLayout(ProcessingContext context, System.Drawing.RectangleF bounds, PlacedElement element)
    {
        IFontCatalog fontCatalog = context.GetWriter();
        Painter painter = new Painter(new PaintContext(fontCatalog, element));
        // The result is read only after Paint has run on this renderer and the bounds.
        painter.Paint(this, bounds);
        return painter.GetResult();
    }

    public ElementGeometry GetPalette()
    {
        // Lazily created, so this getter never returns null, even after SetPalette(null).
        if (palette == null)
        {
            palette = new ElementGeometry();
        }
        return palette;
    }

    public void SetPalette(ElementGeometry value)
    {
        palette = value;
    }

    public bool GetNeedsRefresh()
    {
        return needsRefresh;
    }

    public void SetNeedsRefresh(bool flag)
    {
        needsRefresh = flag;
    }

    public ContextHolder14 GetDrawState()
    {
        // Like the palette, a null draw state is replaced with a new empty one on read.
        if (drawState == null)
        {
            drawState = new ContextHolder14();
        }
        return drawState;
    }

    public void SetDrawState(ContextHolder14 value)
    {
        drawState = value;
    }
}
