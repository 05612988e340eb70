/*
 * Image description and pixel store: size, depth, resolutions, palette, compression, frame index,
 * offset, gamma and color space, with row-by-row writing and byte output with or without
 * compression and alpha. Width, height and depth have setters, while bits per pixel, plane, frame,
 * row, column and channel counts are read-only here. GetRowSize and GetChannelOffset give per-row
 * and per-channel figures for working through the data.
 */
using System;
using System.Drawing;

internal interface IImageSettings
{
    IPathBuilder7 GetPathBuilder();

    int GetWidth();

    void SetWidth(int width);

    int GetHeight();

    void SetHeight(int height);

    int GetBitsPerPixel();

    int GetDepth();

    void SetDepth(int depth);

    float GetHorizontalResolution();

    void SetHorizontalResolution(float resolution);

    float GetVerticalResolution();

    void SetVerticalResolution(float resolution);

    int GetPaletteSize();

    void SetPaletteSize(int size);

    int GetCompression();

    void SetCompression(int compression);

    int GetPlaneCount();

    int GetFrameIndex();

    void SetFrameIndex(int index);

    int GetFrameCount();

    byte[] GetPalette();

    void SetPalette(byte[] palette);

    PointF GetOffset();

    void SetOffset(PointF offset);

    ppm GetMetadata();

    float GetGamma();

    void SetGamma(float gamma);

    void SetColorSpace(ijn colorSpace);

    ytj GetColorSpace();

    int GetRowSize(int row);

    void WriteRow(byte[] data, int row, bool flip);

    /// <summary>
    /// Unlike the void overload, this one takes a segment of data plus an ImageEncoding, and
    /// returns an int.
    /// </summary>
    int WriteRow(byte[] data, int offset, int count, ImageEncoding encoding, bool flip);

    int GetRowCount();

    int GetColumnCount();

    int GetChannelCount();

    void SetTransparentIndex(int index);

    void SetBackgroundIndex(int index);

    byte[] GetData();

    byte[] GetBytes(bool compressed);

    /// <summary>
    /// Adds a withAlpha switch to the single compressed flag taken by GetBytes(bool).
    /// </summary>
    byte[] GetBytes(bool compressed, bool withAlpha);

    int GetDataLength();

    /// <summary>
    /// The source is typed as Object, so a value of any kind can be passed in.
    /// </summary>
    void SetSource(Object source);

    int GetChannelOffset(int channel);
}
