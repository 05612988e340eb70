/// <summary>
/// Disposable image source that exposes width and height, a resolution getter and setter, an alpha
/// check, a Bitmap and an IPixelBuffer.
/// </summary>
internal interface IBitmapSource : System.IDisposable
{
    double GetResolution();
    void SetResolution(double value);
    int GetHeight();
    int GetWidth();
    bool HasAlpha();
    System.Drawing.Bitmap GetBitmap();
    IPixelBuffer GetPixels();
}
