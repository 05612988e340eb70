/// <summary>
/// Draws text, gradients, images and paths on a page, with clipping, a current color and begin and
/// end drawing calls.
/// </summary>
internal interface IPageDrawer
{
    void DrawText(string text, DrawingColor color, System.Drawing.PointF location, float size);
    /// <summary>
    /// A name string identifies the gradient; its two endpoint colors are IColorBase values.
    /// </summary>
    void DrawGradient(string name, IColorBase startColor, IColorBase endColor);
    void DrawImage(byte[] data, ImageDescriptor format, System.Drawing.RectangleF bounds, ImageDrawOptions options);
    void DrawPath(PathGeometry path);
    void BeginDraw();
    void SetClip(Document4 document);
    void EndDraw();
    void SetColor(DrawingColor color);
}
