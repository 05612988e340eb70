/*
 * Raster image contract covering dimensions, stride, bit depth, resolution, frames, color type,
 * channels, compression, palette, gamma, origin and metadata, plus a byte buffer with offset,
 * length and capacity that is written to and exported as arrays.
 */
using System.Drawing;

internal interface IRasterImage
{
    IDrawingState GetFont();

    int GetWidth();

    void SetWidth(int width);

    int GetHeight();

    void SetHeight(int height);

    /// <summary>
    /// Stride has no setter here, unlike width, height and bit depth, so callers cannot set it
    /// through this contract.
    /// </summary>
    int GetStride();

    int GetBitDepth();

    void SetBitDepth(int bitDepth);

    float GetResolutionX();

    void SetResolutionX(float resolution);

    float GetResolutionY();

    void SetResolutionY(float resolution);

    int GetFrameCount();

    void SetFrameCount(int count);

    int GetFrameIndex();

    void SetFrameIndex(int index);

    int GetColorType();

    int GetChannels();

    void SetChannels(int channels);

    int GetCompression();

    byte[] GetPixels();

    void SetPixels(byte[] pixels);

    PointF GetOrigin();

    void SetOrigin(PointF origin);

    Palette GetPalette();

    float GetGamma();

    void SetGamma(float gamma);

    void SetMetadata(ImageMetadata metadata);

    ChunkList GetChunks();

    int GetRowOffset(int row);

    void Write(byte[] data, int offset, bool flush);

    /// <summary>
    /// Unlike the shorter overload, this one takes a count and encoding and returns an int.
    /// </summary>
    int Write(byte[] data, int offset, int count, ImageEncoding encoding, bool flush);

    int GetOffset();

    int GetLength();

    int GetCapacity();

    void SetCapacity(int capacity);

    void SetLength(int length);

    byte[] GetData();

    byte[] ToArray(bool copy);

    byte[] ToArray(bool copy, bool trim);

    int GetFlags();

    void SetTag(object tag);

    int GetStatus(int index);
}
