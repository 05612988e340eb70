/// <summary>
/// Settings and pixel access for one image. Width, height, stride, depth and pixel format are ints,
/// scale, resolution and gamma are floats, and there is a byte palette, a PointF offset and a
/// compression value. Most values have setters, but stride, level, palette size, flags, column
/// count and the info and format objects are read-only here. Start row and row count both have
/// setters. Pixels go in through two Write overloads and come out through GetRawData or GetData
/// with boolean flags.
/// </summary>
internal interface IImageSettings
{
    IGraphicsState3 GetFormat();

    int GetCapStyle();

    void SetCapStyle(int style);

    int GetIndex();

    void SetIndex(int index);

    int GetLevel();

    int GetDepth();

    void SetDepth(int depth);

    float GetScale();

    void SetScale(float scale);

    float GetResolution();

    void SetResolution(float resolution);

    int GetWidth();

    void SetWidth(int width);

    int GetHeight();

    void SetHeight(int height);

    int GetStride();

    int GetPixelFormat();

    void SetPixelFormat(int format);

    int GetPaletteSize();

    byte[] GetPalette();

    void SetPalette(byte[] palette);

    System.Drawing.PointF GetOffset();

    void SetOffset(System.Drawing.PointF offset);

    itv GetInfo();

    float GetGamma();

    void SetGamma(float gamma);

    void SetCompression(sov compression);

    LineStyle GetCompression();

    int GetBits(int channel);

    void Write(byte[] data, int offset, bool flip);

    int Write(byte[] data, int offset, int count, lhy mode, bool flip);

    int GetRowCount();

    int GetColumnCount();

    int GetStartRow();

    void SetStartRow(int row);

    void SetRowCount(int count);

    byte[] GetRawData();

    byte[] GetData(bool copy);

    byte[] GetData(bool copy, bool flip);

    int GetFlags();

    void SetTag(object tag);

    int GetOption(int key);
}
