/*
 * Drawing target that accepts strings at a point, text with fill and stroke brushes, and encoded
 * images placed in a rectangle, and manages clip, font, inserted rules and clearing.
 */
using System.Drawing;

internal interface IGraphicsSurface
{
    void   DrawString(string text, FontResource font, System.Drawing.PointF location, float size);
    void   DrawText(string text, IBrushBase fill, IBrushBase stroke);
    void   DrawImage(byte[] data, ImageFormatInfo format, System.Drawing.RectangleF bounds, ImageOptions options);
    void   SetClip(ClipPath clip);
    void   ResetClip();
    void   AddRule(InsertRule rule);
    void   Clear();
    void   SetFont(FontResource font);
}
