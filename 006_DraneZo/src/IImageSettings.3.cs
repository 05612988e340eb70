/*
 * Settings and buffer access for a raster image. It covers color space, bits per component,
 * position, resolution, scale, size, stride, padding, palette, offset, gamma and decode
 * parameters, along with row writing, byte reading, skipping and whole-buffer retrieval. Stride,
 * quality, filter, compression, color space and column count have getters only.
 */
using System.Drawing;

interface IImageSettings
{
    IShapeLayout GetColorSpace();
    int GetBitsPerComponent();
    void SetBitsPerComponent(int bitsPerComponent);
    int GetY();
    void SetY(int y);
    int GetQuality();
    int GetX();
    void SetX(int x);
    float GetResolution();
    void SetResolution(float resolution);
    float GetScale();
    void SetScale(float scale);
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    int GetStride();
    int GetPadding();
    void SetPadding(int padding);
    int GetFilter();
    byte[] GetPalette();
    void SetPalette(byte[] palette);
    PointF GetOffset();
    void SetOffset(PointF offset);
    CompressionInfo GetCompression();
    float GetGamma();
    void SetGamma(float gamma);
    void SetDecodeParms(DecodeParameters parameters);
    ColorTransform GetColorTransform();
    int ReadByte(int index);
    void WriteRow(byte[] data, int offset, bool last);
    /// <summary>
    /// Row write overload that takes an explicit length and a RasterCompression mode and returns an
    /// int.
    /// </summary>
    int WriteRow(byte[] data, int offset, int length, RasterCompression compression, bool last);
    int GetRowCount();
    int GetColumnCount();
    int GetBlockSize();
    void SetBlockSize(int blockSize);
    void SetRowCount(int rowCount);
    byte[] GetBuffer();
    byte[] GetData(bool compressed);
    /// <summary>
    /// GetData overload that also takes an includePalette flag.
    /// </summary>
    byte[] GetData(bool compressed, bool includePalette);
    int GetPosition();
    void SetState(object state);
    int Skip(int count);
}
