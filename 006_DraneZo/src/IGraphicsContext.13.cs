/*
 * Declares a graphics context exposing collection, layout, style, renderer, transform, font, brush
 * and pen objects. It also has a PointF location, a MoveTo taking x, y and a relative flag, and
 * Reset.
 */
using System.Drawing;

internal interface IGraphicsContext
{
    mgx<ISignable> GetCollection();
    scg GetLayout();
    sko GetStyle();
    wzw GetRenderer();
    yct GetTransform();
    sdk GetContext();
    pvh GetFont();
    otc GetBrush();
    bpk GetPen();
    PointF GetLocation();
    void MoveTo(float x, float y, bool relative);
    void Reset();
}
