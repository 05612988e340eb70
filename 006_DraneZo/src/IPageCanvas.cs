/// <summary>
/// Drawing surface built on System.Drawing types. Place and SetTransform each accept either one
/// Matrix or an array of them, and Place also takes a size and a bounds rectangle. The drawing
/// calls cover text with font name, size, style string, int alignment and color; a table of jagged
/// int cells with a caption; filled rectangles; images painted with a brush; borders set per side;
/// styled lines between two points; and strings given as plain text or as an XmlDocument. Reset and
/// Clear take no arguments.
/// </summary>
internal interface IPageCanvas
{
    void Place(System.Drawing.Drawing2D.Matrix matrix, System.Drawing.SizeF size, System.Drawing.RectangleF bounds);
    void Place(System.Drawing.Drawing2D.Matrix[] matrices, System.Drawing.SizeF size, System.Drawing.RectangleF bounds);
    void Reset();
    void SetTransform(System.Drawing.Drawing2D.Matrix[] matrices);
    void SetTransform(System.Drawing.Drawing2D.Matrix matrix);
    void Clear();
    void DrawText(string text, string fontName, int fontSize, string style, int alignment, System.Drawing.Color color);
    void DrawTable(int x, int y, int width, int height, int[][] cells, string caption);
    void FillRectangle(System.Drawing.Rectangle bounds);
    void DrawImage(System.Drawing.Rectangle bounds, System.Drawing.Brush brush);
    void DrawBorder(System.Drawing.Rectangle bounds, bcm top, bcm right, bcm bottom, bcm left);
    void DrawLine(System.Drawing.Point start, System.Drawing.Point end, int width, System.Drawing.Color color, pae style);
    void DrawString(string text, System.Drawing.Rectangle bounds);
    void DrawString(System.Xml.XmlDocument document, System.Drawing.Rectangle bounds);
}
