/// <summary>
/// Wraps a System.Drawing bitmap behind getters and setters for the bitmap itself, its width,
/// height, pixel format, raw BitmapData and length. It also offers row-level reads and writes of
/// color and alpha bytes, palette setting, and a paired Lock and Unlock.
/// </summary>
internal interface IBitmapSource2 {
    int GetWidth();
    int GetHeight();
    System.Drawing.Bitmap GetBitmap();
    void SetBitmap(System.Drawing.Bitmap bitmap);
    System.Drawing.Imaging.PixelFormat GetPixelFormat();
    System.Drawing.Imaging.BitmapData GetBitmapData();
    long GetLength();
    void SetLength(long length);
    void Lock();
    void WriteRow(int row, ushort[] values, byte[] colors, byte[] alpha);
    void ReadRow(int row, out byte[] colors, out byte[] alpha);
    void SetPalette(byte[] palette);
    void Unlock();
}
