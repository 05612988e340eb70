/*
 * Broad pipeline configuration contract that combines image settings such as size, quality, scale,
 * opacity, offsets and thickness with a byte buffer that has a size, capacity and position, writes
 * and reads.
 */
using System.Linq;

internal interface IPipelineConfig
{
    IGraphicsState2 GetMode();
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    /// <summary>
    /// Depth, stride and flags have getters only, while width, height, quality and the other
    /// settings here also have setters.
    /// </summary>
    int GetDepth();
    int GetQuality();
    void SetQuality(int quality);
    float GetScale();
    void SetScale(float scale);
    float GetOpacity();
    void SetOpacity(float opacity);
    int GetOffsetX();
    void SetOffsetX(int offsetX);
    int GetOffsetY();
    void SetOffsetY(int offsetY);
    int GetStride();
    int GetLevel();
    void SetLevel(int level);
    int GetFlags();
    byte[] GetData();
    void SetData(byte[] data);
    System.Drawing.PointF GetLocation();
    void SetLocation(System.Drawing.PointF location);
    qsy GetBrush();
    float GetThickness();
    void SetThickness(float thickness);
    void Attach(lla target);
    otf GetPath();
    int GetItem(int index);
    /// <summary>
    /// Write takes data, a count and a flush flag; WriteRange adds an offset and an ImageEncoding,
    /// and it alone returns an int.
    /// </summary>
    void Write(byte[] data, int count, bool flush);
    int WriteRange(byte[] data, int offset, int count, ImageEncoding encoding, bool flush);
    int GetSize();
    int GetCapacity();
    int GetPosition();
    void SetPosition(int position);
    void SetCapacity(int capacity);
    byte[] GetBuffer();
    /// <summary>
    /// ReadAll takes only a reset flag, while ReadAllWithOptions adds a trim flag.
    /// </summary>
    byte[] ReadAll(bool reset);
    byte[] ReadAllWithOptions(bool reset, bool trim);
    int GetIndex();
    void SetTag(object tag);
    int Lookup(int key);
}
