/*
 * Paints a layout item by giving its shape a rectangle the size of the item and drawing with what
 * the shape returns. On a raster surface it fills a pixel rectangle at the origin. On a drawing
 * context it applies the result to the clip region, then adds the full rectangle before calling
 * with a default brush.
 */
using System.Drawing;
using System.Drawing.Imaging;

internal sealed class BoundedPainter : LayoutItem
{
private readonly mrr shape;
public BoundedPainter(mrr shape, SizeF size, PointF location, okb first, okb second, RectangleF bounds) : base(size, location, first, second, bounds) {
    this.shape = shape;
}

public override void Draw(pjt context, IRasterSurface surface, float width, float height, RenderStyle style) {
    IRasterSurface target;
    int left;
    int top;
    target = surface;
    left = 0;
    top = 0;
    // Width and height both go through ElementAlignment.bjno(...).bjnu(), so area and region share
    // the same pixel size.
    var pixelWidth = ElementAlignment.bjno(width).bjnu();
    var area = new Rectangle(left, top, pixelWidth, ElementAlignment.bjno(height).bjnu());
    var clip = this.shape;
    var region = new RectangleF(0f, 0f, ElementAlignment.bjno(width).bjnu(), (float)ElementAlignment.bjno(height).bjnu());
    target.FillRegion(area, clip.__na7f5b1549f738cbd4caa1c37(region));
}

public override void Draw(pjt context, IDrawingContext drawing, float width, float height, RenderStyle style) {
    IDrawingContext target;
    ViewOptions clipRegion;
    target = drawing;
    clipRegion = target.GetClipRegion();
    clipRegion.__nd3f69fdd22a352c71e24060f(this.shape.__na7f5b1549f738cbd4caa1c37(new RectangleF(0f, 0f, width, height)));
    drawing.AddRectangle(new RectangleF(0f, 0f, width, height));
    drawing.__neae11bb65f2a796e62ac4ab8(default(Brush2));
}
}
