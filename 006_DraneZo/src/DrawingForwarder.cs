/*
 * A layout element that keeps its size, origin, border, padding and box in the ElementLayout base.
 * Both Render overloads, bitmap context and print session alike, pass their arguments unchanged to
 * the wrapped PointScaler.
 */
using System.Drawing;

internal sealed class DrawingForwarder : ElementLayout
{
    private readonly PointScaler target;

    public DrawingForwarder(PointScaler target, SizeF size, PointF origin, LayoutInfo borderThickness, LayoutInfo padding, RectangleF box)
        : base(size, origin, borderThickness, padding, box)
    {
        // The target is not null-checked here, so a null target only fails when Render is called.
        this.target = target;
    }

    public override void Render(PageRenderer4 renderer, IBitmapContext context, float parentWidth, float parentHeight, RenderOptions9 options)
    {
        target.Render(renderer, context, parentWidth, parentHeight, options);
    }

    public override void Render(PageRenderer4 renderer, IPrintSession session, float parentWidth, float parentHeight, RenderOptions9 options)
    {
        target.Render(renderer, session, parentWidth, parentHeight, options);
    }
}
