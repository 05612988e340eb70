/*
 * Drawing surface contract: begin with one transform or an array of matrices plus a size and
 * bounds, then save and restore state around transforms while drawing text, bitmaps, cleared or
 * filled rectangles, quads with four color stops, lines and SVG.
 */
using System.Drawing;

internal interface IGraphicsWriter
{
    void Begin(System.Drawing.Drawing2D.Matrix matrix, SizeF size, RectangleF bounds);

    void Begin(System.Drawing.Drawing2D.Matrix[] matrices, SizeF size, RectangleF bounds);

    void Save();

    void ApplyTransform(System.Drawing.Drawing2D.Matrix[] matrices);

    void ApplyTransform(System.Drawing.Drawing2D.Matrix matrix);

    void Restore();

    void DrawText(string text, string font, int size, string style, int flags, Color color);

    void DrawBitmap(int x, int y, int width, int height, int[][] pixels, string format);

    void ClearRectangle(Rectangle rect);

    void FillRectangle(Rectangle rect, System.Drawing.Brush brush);

    void FillQuad(Rectangle rect, ColorStop first, ColorStop second, ColorStop third, ColorStop fourth);

    void DrawLine(Point start, Point end, int width, Color color, LineStyle style);

    void DrawSvg(string svg, Rectangle bounds);

    /// <summary>
    /// Takes an already parsed XmlDocument instead of SVG text.
    /// </summary>
    void DrawSvg(System.Xml.XmlDocument svg, Rectangle bounds);
}
