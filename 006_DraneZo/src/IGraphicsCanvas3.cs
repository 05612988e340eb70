/// <summary>
/// Drawing contract over System.Drawing types. ApplyTransform and Transform accept either one
/// Matrix or an array of them, and ApplyTransform also takes a size and bounds. Drawing covers text
/// given by font name, int size, style string, flags and Color; plain or brushed rectangles;
/// borders with one rlq per side; lines with an mxw style; and documents supplied as a string or an
/// XmlDocument within a Rectangle.
/// </summary>
internal interface IGraphicsCanvas3
{
    void ApplyTransform(System.Drawing.Drawing2D.Matrix matrix, System.Drawing.SizeF size, System.Drawing.RectangleF bounds);
    void ApplyTransform(System.Drawing.Drawing2D.Matrix[] matrices, System.Drawing.SizeF size, System.Drawing.RectangleF bounds);
    void Flush();
    void Transform(System.Drawing.Drawing2D.Matrix[] matrices);
    void Transform(System.Drawing.Drawing2D.Matrix matrix);
    void Reset();
    void DrawText(string text, string fontName, int fontSize, string fontStyle, int flags, System.Drawing.Color color);
    void DrawTable(int left, int top, int width, int height, int[][] cells, string text);
    void FillRect(System.Drawing.Rectangle rect);
    void FillRectWithBrush(System.Drawing.Rectangle rect, System.Drawing.Brush brush);
    void DrawBorder(System.Drawing.Rectangle rect, rlq left, rlq top, rlq right, rlq bottom);
    void DrawLine(System.Drawing.Point start, System.Drawing.Point end, int width, System.Drawing.Color color, mxw style);
    void DrawDocument(string content, System.Drawing.Rectangle bounds);
    void DrawDocument(System.Xml.XmlDocument document, System.Drawing.Rectangle bounds);
}
