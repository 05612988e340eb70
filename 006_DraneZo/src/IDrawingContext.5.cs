/*
 * Declares calls that draw text at a point or between two paths, image bytes within a bounds
 * rectangle, shapes, groups and fonts, plus BeginDraw and EndDraw.
 */
using System.Drawing;

internal interface IDrawingContext
{
    void DrawStringAt(string text, IFontFace font, PointF location, float size);
    void DrawStringBetween(string text, IPath start, IPath end);
    void DrawImageBytes(byte[] data, IImageData image, RectangleF bounds, IImageOptions options);
    void DrawShape(IShapeItem shape);
    void BeginDraw();
    void DrawGroup(IGroupItem group);
    void EndDraw();
    void DrawFont(IFontFace font);
}
