/// <summary>
/// Renders a layout item in two ways, each time arranging it in a box at the origin of the given
/// width and height. For a bitmap context, the arranged result is drawn as an image into a matching
/// area. For a print session, it is passed to the graphics state's StartPoint, then a rectangle is
/// added and the non-zero fill rule is set.
/// </summary>
internal sealed class RectangleRenderer : ElementLayout
{
    private readonly LayoutItem2 layoutItem;

    public RectangleRenderer(LayoutItem2 layoutItem, System.Drawing.SizeF size, System.Drawing.PointF location, LayoutInfo firstLayout, LayoutInfo secondLayout, System.Drawing.RectangleF bounds) : base(size, location, firstLayout, secondLayout, bounds)
    {

        this.layoutItem = layoutItem;
    }

    public override void Render(PageRenderer4 renderer, IBitmapContext context, float width, float height, RenderOptions9 options)
    {
        // Width and height go through CssValue.FromPercent and ToInt32, and the same converted
        // whole numbers size both the draw area and the arrange box.
        int pixelWidth = CssValue.FromPercent(width).ToInt32();

        int pixelHeight = CssValue.FromPercent(height).ToInt32();

        System.Drawing.Rectangle area = new System.Drawing.Rectangle(0, 0, pixelWidth, pixelHeight);

        // Uses the same integer conversion as pixelWidth, widened back to float.
        float arrangeWidth = CssValue.FromPercent(width).ToInt32();

        float arrangeHeight = CssValue.FromPercent(height).ToInt32();

        context.DrawImage(area, layoutItem.Arrange(new System.Drawing.RectangleF(0f, 0f, arrangeWidth, arrangeHeight)));
    }

    public override void Render(PageRenderer4 renderer, IPrintSession session, float width, float height, RenderOptions9 options)
    {
        ElementState state = session.GetGraphics();

        // The print path arranges with the raw float width and height, without the CssValue
        // conversion.
        state.StartPoint(layoutItem.Arrange(new System.Drawing.RectangleF(0f, 0f, width, height)));

        session.AddRectangle(new System.Drawing.RectangleF(0f, 0f, width, height));

        session.SetFill(FillRule3.NonZero);
    }
}
