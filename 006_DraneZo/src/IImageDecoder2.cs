/// <summary>
/// Disposable image source exposing a header, row and column counts, and horizontal and vertical
/// DPI.
/// </summary>
internal interface IImageDecoder2 : System.IDisposable
{
    ImageFormat3 GetHeader();

    int GetRowCount();

    int GetColumnCount();

    float GetDpiX();

    float GetDpiY();
}
