/// <summary>
/// Disposable image with a settable double scale, integer width and height, a loaded check, a
/// Bitmap, and IImageDecoder metadata.
/// </summary>
internal interface IImageFrame : System.IDisposable
{
    double GetScale();
    void SetScale(double scale);
    int GetWidth();
    int GetHeight();
    bool IsLoaded();
    System.Drawing.Bitmap GetBitmap();
    IImageDecoder GetMetadata();
}
