/*
 * Mutable stream state: shape, size, scale, rotation, alpha, mode, buffer, offset and miter limit.
 * It also writes and encodes rows, manages capacity and position, exports bytes and computes a
 * seeded checksum.
 */
using System.Drawing;

internal interface IStreamState
{
    /// <summary>
    /// GetShape, GetStride, GetFlags, GetDepth, GetMatrix, GetFormat, GetLimit and GetSize have no
    /// setters, so they are read-only through this interface.
    /// </summary>
    IShape GetShape();

    int GetStatus();

    void SetStatus(int status);

    int GetHeight();

    void SetHeight(int height);

    int GetStride();

    int GetWidth();

    void SetWidth(int width);

    float GetScaleX();

    void SetScaleX(float scaleX);

    float GetScaleY();

    void SetScaleY(float scaleY);

    int GetRotation();

    void SetRotation(int rotation);

    int GetAlpha();

    void SetAlpha(int alpha);

    int GetFlags();

    int GetMode();

    void SetMode(int mode);

    int GetDepth();

    byte[] GetBuffer();

    void SetBuffer(byte[] buffer);

    PointF GetOffset();

    void SetOffset(PointF offset);

    BitmapFile GetMatrix();

    float GetMiterLimit();

    void SetMiterLimit(float limit);

    void SetClip(LayoutCode clip);

    DataFormat GetFormat();

    int GetTag(int index);

    void WriteRow(byte[] data, int offset, bool last);

    /// <summary>
    /// Unlike WriteRow, which returns nothing, EncodeRows returns an int and also takes a
    /// CompressionKind and a count.
    /// </summary>
    int EncodeRows(byte[] data, int offset, int count, CompressionKind compression, bool last);

    int GetCapacity();

    int GetPosition();

    int GetLimit();

    void SetCapacity(int capacity);

    void SetPosition(int position);

    byte[] ToArray2();

    byte[] GetBytes(bool trim);

    byte[] GetBytes(bool trim, bool copy);

    int GetSize();

    void SetTag(object tag);

    int GetChecksum(int seed);
}
