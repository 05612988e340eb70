/// <summary>
/// Disposable raster surface reporting width, height, per-axis DPI, pixels, palette and format. It
/// can clear to a color, copy a source rectangle of another canvas into a destination rectangle,
/// fill a rectangle, apply a filter, and lock with read-only and alpha flags.
/// </summary>
internal interface IImageCanvas : System.IDisposable
{
    int GetWidth();
    int GetHeight();
    float GetDpiX();
    float GetDpiY();
    wbz GetPixels();
    System.Drawing.Color[] GetPalette();
    nms GetFormat();
    void Clear(System.Drawing.Color color);
    void CopyFrom(System.Drawing.Rectangle sourceRect, System.Drawing.Rectangle destRect, IImageCanvas other);
    void FillRectangle(System.Drawing.Rectangle rect, IFillSource fill);
    void Apply(fsm filter);
    xri Lock(bool readOnly, bool alpha);
}
