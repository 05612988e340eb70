using System;
using System.Drawing;
using System.Drawing.Imaging;

/// <summary>
///   Represents a bitmap.
/// </summary>
internal interface IBitmapTile
{
    /// <summary>
    ///   Gets the width of the bitmap in pixels.
    /// </summary>
    int GetWidth();

    /// <summary>
    ///   Gets the height of the bitmap in pixels.
    /// </summary>
    int GetHeight();

    Bitmap GetBitmap();

    void SetBitmap(Bitmap p0);

    /// <summary>
    ///   Gets the format of the bitmap.
    /// </summary>
    PixelFormat GetPixelFormat();

    /// <summary>
    ///   Gets the pixels of the image.
    /// </summary>
    BitmapData GetBitmapData();

    /// <summary>
    /// The stride here is a long, but BitmapData.Stride is an int, so narrowing it needs a range
    /// check.
    /// </summary>
    long GetStride();

    void SetStride(long p0);

    /// <summary>
    ///   Blocks the bitmap pixels from editing by other processes.
    /// </summary>
    void Lock();

    void MapPixels(int p0, ushort[] p1, Span<byte> p2, Span<byte> p3);

    /// <summary>
    /// The out spans are ref structs, so they cannot be kept in fields or held across an await.
    /// </summary>
    void SplitPixels(int p0, out Span<byte> p1, out Span<byte> p2);

    void FillPixels(Span<byte> p0);

    /// <summary>
    /// Pairs with Lock and releases the pixels to others again.
    /// </summary>
    void Unlock();
}
