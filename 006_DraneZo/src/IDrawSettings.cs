/*
 * Settings contract that mixes numeric properties with raw byte handling. The numbers cover
 * opacity, layer, order, thickness, scale, grid rows and columns, and margins. Data can be read,
 * written, encoded and checksummed, and flags and revision are tracked. Most properties come as
 * getter/setter pairs, but Priority, Spacing, Padding, Capacity and Checksum are read-only.
 */
using System.Drawing;

internal interface IDrawSettings
{
    IGraphicsState3 GetColorState();
    int Opacity();
    void SetOpacity(int opacity);
    int Layer();
    void SetLayer(int layer);
    int Priority();
    int Order();
    void SetOrder(int order);
    float Thickness();
    void SetThickness(float thickness);
    float Scale();
    void SetScale(float scale);
    int Columns();
    void SetColumns(int columns);
    int Rows();
    void SetRows(int rows);
    int Spacing();
    int Margin();
    void SetMargin(int margin);
    int Padding();
    byte[] Data();
    void SetData(byte[] data);
    PointF Offset();
    void SetOffset(PointF offset);
    aah Brush();
    float Alpha();
    void SetAlpha(float alpha);
    void SetLayout(vmj layout);
    iro GetLayout();
    int Find(int value);
    void WriteBytes(byte[] data, int offset, bool flag);
    /// <summary>
    /// Follows the buffer, offset and count shape of a stream read, adds a RasterCompression
    /// selector and a bool, and returns an int.
    /// </summary>
    int ReadBytes(byte[] data, int offset, int count, RasterCompression compression, bool flag);
    int Capacity();
    int Flags();
    int Revision();
    void SetFlags(int flags);
    void SetRevision(int revision);
    byte[] ToBytes();
    /// <summary>
    /// Encode has two overloads that differ only by a second bool.
    /// </summary>
    byte[] Encode(bool flag);
    byte[] Encode(bool flag, bool secondFlag);
    int Checksum();
    void SetTag(object tag);
    int Lookup(int key);
}
