/// <summary>
/// Disposable image contract with a settable double scale, int width and height, an indexed flag, a
/// System.Drawing.Bitmap and an IVectorMath2 source.
/// </summary>
internal interface INativeImage : System.IDisposable
{
    double GetScale();

    void SetScale(double p0);

    int GetWidth();

    int GetHeight();

    bool IsIndexed();

    System.Drawing.Bitmap GetBitmap();

    IVectorMath2 GetSource();
}
