/*
 * Contract for bitmap state that pairs image geometry with a byte store. Width, height, stride,
 * depth, position, scale, opacity, rotation, offset, bounds and clip describe the image. Position,
 * length, capacity and the read and write methods work on its bytes the way a stream does. The two
 * Write overloads differ: one takes an explicit count and an ImageEncoding and returns an int,
 * while the other returns nothing.
 */
using System.Drawing;

internal interface IBitmapState {
    IGraphicsPath2 GetPath();
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    int GetDepth();
    int GetStride();
    void SetStride(int stride);
    float GetScale();
    void SetScale(float scale);
    float GetOpacity();
    void SetOpacity(float opacity);
    int GetX();
    void SetX(int x);
    int GetY();
    void SetY(int y);
    int GetLeft();
    int GetTop();
    void SetTop(int top);
    int GetRight();
    byte[] GetData();
    void SetData(byte[] data);
    PointF GetOffset();
    void SetOffset(PointF offset);
    ucz GetBounds();
    float GetRotation();
    void SetRotation(float rotation);
    void SetFilter(jah filter);
    zva GetClip();
    int GetAt(int index);
    void Write(byte[] buffer, int offset, bool flush);
    int Write(byte[] buffer, int offset, int count, ImageEncoding encoding, bool flush);
    int GetPosition();
    int GetLength();
    int GetCapacity();
    void SetCapacity(int capacity);
    void SetPosition(int position);
    byte[] ReadAll();
    byte[] ReadBytes(bool reset);
    byte[] ReadBytes(bool reset, bool copy);
    int GetFlags();
    void SetTag(object tag);
    int GetRowOffset(int row);
}
