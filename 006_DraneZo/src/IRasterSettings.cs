/*
 * Raster image settings and pixel access: compression, quality, width, height, border, x and y
 * scale, resolution, bit depth, stride, row and column counts, offset, matrix, opacity, filter,
 * color mode and channels. Frame, page and tile counts are also exposed. Pixel data is read
 * through GetPixelData, the CopyPixels overloads, the header bytes and the GetBytes overloads, and
 * it is replaced through SetPixelData.
 */
using System.Drawing;

internal interface IRasterSettings
{
    IGraphicsState GetCompression();

    int GetQuality();

    void SetQuality(int p0);

    int GetHeight();

    void SetHeight(int p0);

    int GetBorderWidth();

    int GetWidth();

    void SetWidth(int p0);

    float GetScaleX();

    void SetScaleX(float p0);

    float GetScaleY();

    void SetScaleY(float p0);

    int GetResolution();

    void SetResolution(int p0);

    int GetBitDepth();

    void SetBitDepth(int p0);

    int GetStrideValue();

    int GetRowCount();

    void SetRowCount(int p0);

    int GetColumnCount();

    byte[] GetPixelData();

    void SetPixelData(byte[] p0);

    PointF GetOffset();

    void SetOffset(PointF p0);

    pxw GetMatrix();

    float GetOpacity();

    void SetOpacity(float p0);

    void SetFilter(auw p0);

    swp GetColorMode();

    int GetChannel(int p0);

    void CopyPixels(byte[] p0, int p1, bool p2);

    int CopyPixels(byte[] p0, int p1, int p2, RasterEncoding p3, bool p4);

    int GetFrameCount();

    int GetPageCount();

    int GetTileCount();

    void SetFrameCount(int p0);

    void SetPageCount(int p0);

    byte[] GetHeaderBytes();

    byte[] GetBytes(bool p0);

    byte[] GetBytes(bool p0, bool p1);

    int GetSize();

    void SetTag(object p0);

    int GetIndex(int p0);
}
