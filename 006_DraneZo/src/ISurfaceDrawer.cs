/*
 * Drawing back end using System.Drawing matrices, colours and brushes: it sets or multiplies
 * transforms, resets clip and state, and draws text, bitmaps, rectangles, lines and SVG.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

interface ISurfaceDrawer {
    void ApplyTransform(Matrix parent, SizeF surfaceSize, RectangleF screenArea);

    void ApplyTransform(Matrix[] parents, SizeF surfaceSize, RectangleF screenArea);

    void ResetClip();

    void MultiplyTransform(Matrix[] matrices);

    void MultiplyTransform(Matrix matrix);

    void ResetState();

    void DrawFont(string text, string fontName, int fontSize, string style, int weight, Color color);

    /// <summary>
    /// Pixels come as a jagged int array with a format string beside them.
    /// </summary>
    void DrawBitmap(int x, int y, int width, int height, int[][] pixels, string format);

    void ClearRect(Rectangle rect);

    void FillRect(Rectangle rect, Brush brush);

    /// <summary>
    /// A gradient is given by four corner colour stops, one for each rectangle corner.
    /// </summary>
    void FillGradientRect(Rectangle rect, ColorStop topLeft, ColorStop topRight, ColorStop bottomLeft, ColorStop bottomRight);

    void DrawLine(Point start, Point end, int width, Color color, LineStyle style);

    void DrawSvg(string svg, Rectangle bounds);

    /// <summary>
    /// SVG may be passed as raw markup or as a parsed XmlDocument.
    /// </summary>
    void DrawSvg(XmlDocument svg, Rectangle bounds);
}
