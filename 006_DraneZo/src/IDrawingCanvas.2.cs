/*
 * Declares a page-oriented drawing target. BeginPage takes one or several Matrix transforms with a
 * size and bounds, and EndPage closes the page. PushTransform and PopTransform nest further
 * transforms. Drawing calls cover text, glyph runs, clipping, rectangle fills, four-sided borders
 * and styled lines. SVG can be drawn from either a string or an XmlDocument.
 */
using System.Xml;

internal interface IDrawingCanvas
{
    void BeginPage(System.Drawing.Drawing2D.Matrix transform, System.Drawing.SizeF size, System.Drawing.RectangleF bounds);

    void BeginPage(System.Drawing.Drawing2D.Matrix[] transforms, System.Drawing.SizeF size, System.Drawing.RectangleF bounds);

    void EndPage();

    void PushTransform(System.Drawing.Drawing2D.Matrix[] transforms);

    void PushTransform(System.Drawing.Drawing2D.Matrix transform);

    void PopTransform();

    void DrawText(string text, string fontName, int fontSize, string fontStyle, int flags, System.Drawing.Color color);

    void ShowText(int x, int y, int width, int height, int[][] glyphs, string text);

    void SetClipRectangle(System.Drawing.Rectangle rectangle);

    void FillRectangle(System.Drawing.Rectangle rectangle, System.Drawing.Brush brush);

    void DrawBorder(System.Drawing.Rectangle rectangle, oip left, oip top, oip right, oip bottom);

    void DrawLine(System.Drawing.Point start, System.Drawing.Point end, int width, System.Drawing.Color color, kzn style);

    void DrawSvg(string svg, System.Drawing.Rectangle bounds);

    void DrawSvg(XmlDocument svg, System.Drawing.Rectangle bounds);
}
