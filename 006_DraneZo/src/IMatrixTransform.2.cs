/*
 * A script-visible 2D transform with opacity, rotation, scale and skew components. It is applied
 * to single points, point arrays and rectangles. It is combined through scaling, translation,
 * multiplication, shear and rotation, and Clone returns another IMatrixTransform.
 */
using System.Drawing;
using System.Runtime.InteropServices;
[ComVisible(true)]
internal interface IMatrixTransform {
    /// <summary>
    /// Callers can test this before Invert, since a matrix with a zero determinant has no inverse.
    /// </summary>
    bool IsInvertible();
    void Reset();
    float GetOpacity();
    void SetOpacity(float opacity);
    float GetRotation();
    void SetRotation(float angle);
    float GetScaleX();
    void SetScaleX(float scale);
    float GetScaleY();
    void SetScaleY(float scale);
    float GetSkewX();
    void SetSkewX(float skew);
    float GetSkewY();
    void SetSkewY(float skew);
    float[] GetMatrixElements();
    PointF Transform(PointF point);
    void TransformPoints(PointF[] points);
    RectangleF TransformRect(RectangleF rect);
    /// <summary>
    /// Scale, Translate, Multiply, Rotate and RotateAt each come in a form with an extra ordering
    /// argument and a form without it.
    /// </summary>
    void Scale(float scaleX, float scaleY, pjb order);
    void Scale(float scaleX, float scaleY);
    void Translate(float offsetX, float offsetY, pjb order);
    void Translate(float offsetX, float offsetY);
    void Multiply(IMatrixTransform matrix, pjb order);
    void Multiply(IMatrixTransform matrix);
    void Shear(float shearX, float shearY);
    void Rotate(float angle, pjb order);
    void Rotate(float angle);
    void RotateAt(float angle, PointF point, pjb order);
    void RotateAt(float angle, PointF point);
    void Invert();
    IMatrixTransform Clone();
    bool IsIdentity();
}
