/*
 * Contract over a System.Drawing Bitmap buffer that exposes width, height, pixel format,
 * BitmapData and a settable stride. It also moves bytes through Write, Read and Load, and has
 * Release and Close calls.
 */
using System.Drawing;
using System.Drawing.Imaging;

internal interface IBitmapBuffer
{
    int GetWidth();

    int GetHeight();

    Bitmap GetBitmap();

    void SetBitmap(Bitmap value);

    PixelFormat GetPixelFormat();

    BitmapData GetBitmapData();

    long GetStride();

    void SetStride(long position);

    void Release();

    void Write(byte[] head, byte[] preamble, byte[] pad);

    void Read(int offset, out byte[] preamble, out byte[] pad);

    void Load(byte[] data);

    void Close();
}
