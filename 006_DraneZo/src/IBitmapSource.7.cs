/// <summary>
/// Contract over a System.Drawing Bitmap with width, height and pixel format queries, a bitmap
/// getter and setter, LockBits returning BitmapData with a matching Unlock, a long position, row
/// reads and writes through byte spans, bulk writes and Close.
/// </summary>
internal interface IBitmapSource
{
    int GetWidth();
    int GetHeight();
    System.Drawing.Bitmap GetBitmap();
    void SetBitmap(System.Drawing.Bitmap p0);
    System.Drawing.Imaging.PixelFormat GetPixelFormat();
    System.Drawing.Imaging.BitmapData LockBits();
    long GetPosition();
    void SetPosition(long p0);
    void Unlock();
    void WriteRow(int p0, ushort[] p1, System.Span<byte> p2, System.Span<byte> p3);
    void ReadRow(int p0, out System.Span<byte> p1, out System.Span<byte> p2);
    void WriteData(System.Span<byte> p0);
    void Close();
}
