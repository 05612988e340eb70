/*
 * Drawing surface contract built on System.Drawing types, with transforms set from single matrices
 * or matrix arrays, state saving, and drawing of strings, pixel bitmaps, filled rectangles,
 * four-sided quads, lines, and text taken from plain strings or XML documents.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

internal interface IDrawingSurface
{
    void ApplyTransform(Matrix matrix, SizeF size, RectangleF bounds);

    /// <summary>
    /// The array overload takes several matrices in one call, together with the same size and
    /// bounds.
    /// </summary>
    void ApplyTransform(Matrix[] matrices, SizeF size, RectangleF bounds);

    void ResetTransform();

    void SetTransform(Matrix[] matrices);

    void SetTransform(Matrix matrix);

    void SaveState();

    void DrawString(string text, string fontName, int fontSize, string fontStyle, int alignment, Color color);

    void DrawBitmap(int x, int y, int width, int height, int[][] pixels, string format);

    void FillRectangle(Rectangle rectangle);

    /// <summary>
    /// This overload takes an explicit brush, while the one above does not.
    /// </summary>
    void FillRectangle(Rectangle rectangle, Brush brush);

    void DrawQuad(Rectangle rectangle, yuh top, yuh right, yuh bottom, yuh left);

    void DrawLine(Point start, Point end, int width, Color color, wxc style);

    void DrawText(string text, Rectangle bounds);

    void DrawText(XmlDocument document, Rectangle bounds);
}
