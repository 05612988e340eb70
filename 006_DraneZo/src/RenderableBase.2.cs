/// <summary>
/// Base for drawable elements that creates its layout settings, text style, palette and render
/// style with defaults on first access. CreateLayout combines these with a LayoutRequest into a
/// LayoutResult. ArrangeItems fits a canvas to the parent's bounds, or to its own bounds when there
/// is no parent, and passes the clip and transform to child items. Setting any of these to null
/// makes the next getter create a fresh default.
/// </summary>
internal abstract class RenderableBase : ElementBase {
    private LayoutSettings layoutSettings;
    private IFilterChain textStyle;
    private Palette palette;
    private RenderStyle renderStyle;
    public override RenderStyle GetRenderStyle() {
        if (renderStyle == null) {
            renderStyle = new RenderStyle();
        }
        return renderStyle;
    }
    public void SetRenderStyle(RenderStyle style) {
        renderStyle = style;
    }
    protected LayoutResult CreateLayout(LayoutRequest request) {
        // The context takes the document and page from the request and the palette from this
        // element.
        LayoutContext context = new LayoutContext(this, request.GetDocument(), request.GetPage(), GetPalette());
        context.SetBounds(GetRenderStyle().GetBounds());
        context.SetOptions(request.GetOptions());
        // Reads the alignment, spacing, text style, content and layout mode from this element when
        // the call is made.
        LayoutResult result = new LayoutResult(GetRenderStyle().GetAlignment(), GetRenderStyle().GetSpacing(), GetTextStyle(), GetContent(), context, GetLayoutSettings().GetMode());
        return result;
    }
    protected void ArrangeItems(Canvas canvas, ElementGroup items) {
        System.Drawing.RectangleF bounds;
        if (GetParent() == null) {
            bounds = GetRenderStyle().GetBounds();
        } else {
            bounds = GetParent().GetRenderStyle().GetBounds();
        }
        // Arranging returns a single clip and a single transform that apply to the whole group.
        ArrangeResult arranged = canvas.Arrange(bounds);
        // Only items that are ClipPath get the clip. The transform below is set once on the group.
        for (int i = 0; i < items.GetCount(); i++) {
            ClipPath clip = items[i] as ClipPath;
            if (clip != null) {
                clip.SetClip(arranged.GetClip());
            }
        }
        items.SetTransform(arranged.GetTransform());
    }
    public LayoutSettings GetLayoutSettings() {
        if (layoutSettings == null) {
            layoutSettings = new LayoutSettings();
        }
        return layoutSettings;
    }
    public void SetLayoutSettings(LayoutSettings settings) {
        layoutSettings = settings;
    }
    public IFilterChain GetTextStyle() {
        if (textStyle == null) {
            textStyle = new DefaultFilterChain();
        }
        return textStyle;
    }
    public void SetTextStyle(IFilterChain style) {
        textStyle = style;
    }
    public Palette GetPalette() {
        if (palette == null) {
            palette = new Palette();
        }
        return palette;
    }
    public void SetPalette(Palette value) {
        palette = value;
    }
}
