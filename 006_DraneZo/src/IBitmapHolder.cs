/// <summary>
/// Declares a GDI+ bitmap holder with its size, the bitmap and its pixel format, locked bitmap
/// data, and a long length. It also has setup and release calls, raw pixel, alpha and palette data,
/// and per-index decoding into pixel and alpha arrays.
/// </summary>
internal interface IBitmapHolder {
    int GetWidth();

    int GetHeight();

    System.Drawing.Bitmap GetBitmap();

    void SetBitmap(System.Drawing.Bitmap bitmap);

    System.Drawing.Imaging.PixelFormat GetPixelFormat();

    System.Drawing.Imaging.BitmapData GetBitmapData();

    long GetLength();

    void SetLength(long length);

    void Initialize();

    void SetData(byte[] pixels, byte[] alpha, byte[] palette);

    void Decode(int index, out byte[] pixels, out byte[] alpha);

    void SetPalette(byte[] palette);

    void Release();
}
