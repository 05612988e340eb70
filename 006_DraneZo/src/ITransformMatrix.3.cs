/*
 * COM-visible 2D transform contract. It exposes left, top, right, bottom, width and height as
 * float get/set pairs. It maps points and rectangles and composes translate, scale, multiply,
 * rotate and rotate-at steps, each with and without an ock order argument. Shear has only the form
 * without order. It also resets, inverts, clones, flattens to a float array and tests
 * invertibility and identity.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[RemoteAccess((AccessFlags)3)]
internal interface ITransformMatrix
{
    bool IsInvertible();

    void Reset();

    float GetLeft();

    void SetLeft(float value);

    float GetTop();

    void SetTop(float value);

    float GetRight();

    void SetRight(float value);

    float GetBottom();

    void SetBottom(float value);

    float GetWidth();

    void SetWidth(float value);

    float GetHeight();

    void SetHeight(float value);

    float[] ToArray();

    /// <summary>
    /// PointF is a struct, so the mapped point comes back only through the return value.
    /// </summary>
    PointF TransformPoint(PointF point);

    void TransformPoints(PointF[] points);

    /// <summary>
    /// RectangleF is a struct as well, so the caller must use the returned rectangle.
    /// </summary>
    RectangleF TransformRectangle(RectangleF rectangle);

    void Translate(float offsetX, float offsetY, ock order);

    void Translate(float offsetX, float offsetY);

    void Scale(float scaleX, float scaleY, ock order);

    void Scale(float scaleX, float scaleY);

    void Multiply(ITransformMatrix matrix, ock order);

    void Multiply(ITransformMatrix matrix);

    void Shear(float shearX, float shearY);

    void Rotate(float angle, ock order);

    void Rotate(float angle);

    void RotateAt(float angle, PointF center, ock order);

    void RotateAt(float angle, PointF center);

    void Invert();

    ITransformMatrix Clone();

    bool IsIdentity();
}
