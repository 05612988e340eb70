/*
 * Drawing surface that takes GDI+ types as input. Its transform can be set from one or several
 * matrices, multiplied or reset. It draws text, grids, filled rectangles, boxes, lines and markup
 * given as a string or an XmlDocument, and it offers a Flush step.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
internal interface IGraphicsSurface {
    void Transform(Matrix matrix, SizeF size, RectangleF bounds);
    void Transform(Matrix[] matrices, SizeF size, RectangleF bounds);
    void ResetTransform();
    void MultiplyTransform(Matrix[] matrices);
    void MultiplyTransform(Matrix matrix);
    void Flush();
    void DrawText(string text, string fontName, int fontSize, string style, int alignment, Color color);
    void DrawGrid(int x, int y, int width, int height, int[][] cells, string style);
    void FillRectangle(Rectangle rect);
    void FillRectangleWithBrush(Rectangle rect, Brush brush);
    /// <summary>
    /// Each side of the box takes its own csv value, in the order left, top, right, bottom.
    /// </summary>
    void DrawBox(Rectangle rect, csv left, csv top, csv right, csv bottom);
    void DrawLine(Point start, Point end, int width, Color color, ksc style);
    void DrawMarkup(string markup, Rectangle rect);
    void DrawMarkup(XmlDocument markup, Rectangle rect);
}
