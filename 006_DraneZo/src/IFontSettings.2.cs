/*
 * Describes a raster pixel buffer rather than a typeface. It covers width and height, row and
 * column counts, depth, horizontal and vertical resolution, bits per component, component count,
 * color space, pixel format, palette, origin, angle and transform. Rows are written either one
 * whole row at a time or from a slice of data under a RasterCompression mode, and both forms take
 * an optional vertical flip. ToArray exports the whole buffer and can optionally compress it and
 * include alpha.
 */
using System.Drawing;

internal interface IFontSettings {
    IGraphicsState2 GetGraphicsState();
    int GetWidth();
    void SetWidth(int value);
    int GetBackground();
    void SetBackground(int value);
    int GetStride();
    int GetSpacingAfter();
    void SetSpacingAfter(int value);
    float GetHorizontalResolution();
    void SetHorizontalResolution(float value);
    float GetVerticalResolution();
    void SetVerticalResolution(float value);
    int GetBitsPerComponent();
    void SetBitsPerComponent(int value);
    int GetHeight();
    void SetHeight(int value);
    int GetComponentCount();
    int GetColorSpace();
    void SetColorSpace(int value);
    int GetPixelFormat();
    byte[] GetPalette();
    void SetPalette(byte[] value);
    PointF GetOrigin();
    void SetOrigin(PointF value);
    qke GetTransform();
    float GetAngle();
    void SetAngle(float value);
    void Apply(kly settings);
    nig GetMetadata();
    int GetRowLength(int row);
    void WriteRow(byte[] data, int row, bool flip);
    /// <summary>
    /// Unlike the other WriteRow overload, this one returns an int, and its offset and count pick
    /// the slice of data to write.
    /// </summary>
    int WriteRow(byte[] data, int offset, int count, RasterCompression compression, bool flip);
    int GetRowCount();
    int GetColumnCount();
    int GetDepth();
    void SetRowCount(int value);
    void SetColumnCount(int value);
    byte[] GetData();
    byte[] ToArray(bool compress);
    byte[] ToArray(bool compress, bool includeAlpha);
    int GetSize();
    void SetTag(Object value);
    int GetOffset(int index);
}
