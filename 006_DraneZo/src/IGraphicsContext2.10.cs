/*
 * COM-visible, disposable drawing context that exposes its graphics state and path, save and
 * restore, clipping, path building with move, line, curve and rectangle calls, layered drawing,
 * and text and image output.
 */
using System;
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentVersion(AttributeTarget.Full)]
internal interface IGraphicsContext2 : System.IDisposable
{
    GraphicsStateInfo GetState();
    PathData GetPath();
    void Save();
    void Restore();
    void SetClip(Document4 document);
    void EndDraw();
    /// <summary>
    /// Scales by a SizeF, so the x and y factors can differ.
    /// </summary>
    void Scale(System.Drawing.SizeF factor);
    void BeginDraw();
    bool IsVisible(Element2 element, System.Drawing.RectangleF bounds);
    void Fill(Element2 element);
    void ResetTransform();
    void LineTo(System.Drawing.PointF point);
    void MoveTo(System.Drawing.PointF point);
    void AddRectangle(System.Drawing.RectangleF rectangle);
    /// <summary>
    /// Takes the two control points first and the end point last.
    /// </summary>
    void CurveTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end);
    void BeginLayout();
    void DrawLayer(IGraphicsState layer);
    void PushLayer(IGraphicsState layer);
    void PopLayer(IGraphicsState layer);
    void DrawString(string text, System.Drawing.PointF location);
    void DrawText(string text, System.Drawing.PointF location);
    /// <summary>
    /// The image arrives as encoded bytes, described by an ImageDescriptor and placed within the
    /// bounds.
    /// </summary>
    void DrawImage(byte[] data, ImageDescriptor format, System.Drawing.RectangleF bounds);
    void EndLayout();
}
