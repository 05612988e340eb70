/*
 * Contract over a bitmap tied to a stream position, with size and pixel-format queries, bitmap
 * replacement, bit locking, byte encoding and decoding, writing, flushing and release.
 */
using System.Drawing.Imaging;

internal interface IBitmapSource
{
    int GetWidth();
    int GetHeight();
    System.Drawing.Bitmap GetBitmap();
    void SetBitmap(System.Drawing.Bitmap bitmap);
    System.Drawing.Imaging.PixelFormat GetPixelFormat();
    System.Drawing.Imaging.BitmapData LockBits();
    long GetStreamPosition();
    void SetStreamPosition(long position);
    void Flush();
    void Encode(byte[] first, byte[] second, byte[] third);
    void Decode(int index, out byte[] first, out byte[] second);
    void WriteBytes(byte[] data);
    void Release();
}
