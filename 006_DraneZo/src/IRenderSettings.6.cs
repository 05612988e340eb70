/*
 * Raster image settings and buffer: size, stride, bit depth, resolutions, frame count and index,
 * pixel format, compression, palette, origin, gamma, colour profile and channel count. It also
 * writes rows and encodes the result to bytes.
 */
using System.Drawing;

internal interface IRenderSettings
{
    ILayoutState GetLayoutState();
    int GetWidth();
    void SetWidth(int p0);
    int GetHeight();
    void SetHeight(int p0);
    /// <summary>
    /// Stride has a getter only; unlike width and height, it cannot be set here.
    /// </summary>
    int GetStride();
    int GetBitsPerPixel();
    void SetBitsPerPixel(int p0);
    float GetHorizontalResolution();
    void SetHorizontalResolution(float p0);
    float GetVerticalResolution();
    void SetVerticalResolution(float p0);
    int GetFrameCount();
    void SetFrameCount(int p0);
    int GetFrameIndex();
    void SetFrameIndex(int p0);
    /// <summary>
    /// Pixel format is read-only here, as are the colour count and the transparent index.
    /// </summary>
    int GetPixelFormat();
    int GetCompression();
    void SetCompression(int p0);
    int GetColorCount();
    byte[] GetPalette();
    void SetPalette(byte[] p0);
    PointF GetOrigin();
    void SetOrigin(PointF p0);
    vbz GetColorProfile();
    float GetGamma();
    void SetGamma(float p0);
    void SetTransform(ucs p0);
    kas GetFormat();
    int GetRowOffset(int p0);
    void WriteRow(byte[] p0, int p1, bool p2);
    /// <summary>
    /// Unlike the void WriteRow above, this overload takes an ImageEncoding and an extra int and
    /// returns an int.
    /// </summary>
    int WriteRow(byte[] p0, int p1, int p2, ImageEncoding p3, bool p4);
    int GetRowCount();
    int GetBytesPerRow();
    int GetChannelCount();
    void SetChannelCount(int p0);
    void SetRowCount(int p0);
    byte[] GetData();
    /// <summary>
    /// The overloads differ only in a second bool flag.
    /// </summary>
    byte[] Encode(bool p0);
    byte[] Encode(bool p0, bool p1);
    int GetTransparentIndex();
    void SetTag(object p0);
    int GetPaletteIndex(int p0);
}
