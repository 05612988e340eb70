/// <summary>
/// Disposable, COM-visible renderer contract for paths, text and images. It exposes rgs font info
/// and ptg text state, begin and end render calls, font and size setup, and a reset. Paths are
/// built with BeginPath, MoveTo, LineTo, AddRect, a cubic CurveTo taking two control points and an
/// end point, and ClosePath. Separate zag pens are used for stroke, fill and clip. Nodes are drawn
/// by bounds or as items, text is shown at a point, and images are drawn from bytes with an mtn
/// format into bounds.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Full)]
internal interface ITextRenderer2 : System.IDisposable
{
    rgs GetFontInfo();
    ptg GetTextState();
    void BeginRender();
    void EndRender();
    void SetFont(IXmlDocumentNode font);
    void Reset();
    void SetSize(System.Drawing.SizeF size);
    void BeginPath();
    bool DrawBounds(IElementNode node, System.Drawing.RectangleF bounds);
    void DrawItem(IElementNode node);
    void ClearStack();
    void MoveTo(System.Drawing.PointF point);
    void LineTo(System.Drawing.PointF point);
    void AddRect(System.Drawing.RectangleF rect);
    void CurveTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end);
    void ClosePath();
    void SetStrokePen(zag pen);
    void SetFillPen(zag pen);
    void SetClipPen(zag pen);
    void ShowText(string text, System.Drawing.PointF position);
    void ShowTextAt(string text, System.Drawing.PointF position);
    void DrawImage(byte[] data, mtn format, System.Drawing.RectangleF bounds);
    void Flush();
}
