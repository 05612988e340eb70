/// <summary>
/// Affine matrix contract with full JsAccess exposure: getters and setters for scale, shear and
/// offset, transforms for points and rectangles, and composing operations that mostly come as a
/// pair, one overload taking an rff order and one without.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Full)]
internal interface IGraphicsMatrix
{
    bool IsInvertible();
    void Invert();
    float GetScaleX();
    void SetScaleX(float value);
    float GetScaleY();
    void SetScaleY(float value);
    float GetOffsetX();
    void SetOffsetX(float value);
    float GetOffsetY();
    void SetOffsetY(float value);
    float GetShearX();
    void SetShearX(float value);
    float GetShearY();
    void SetShearY(float value);
    float[] GetElements();
    System.Drawing.PointF TransformPoint(System.Drawing.PointF point);
    /// <summary>
    /// Unlike TransformPoint, this returns nothing, so any result comes back through the array that
    /// was passed in.
    /// </summary>
    void TransformPoints(System.Drawing.PointF[] points);
    System.Drawing.RectangleF TransformRect(System.Drawing.RectangleF rect);
    void Translate(float dx, float dy, rff order);
    void Translate(float dx, float dy);
    void Scale(float scaleX, float scaleY, rff order);
    void Scale(float scaleX, float scaleY);
    void Multiply(IGraphicsMatrix matrix, rff order);
    void Multiply(IGraphicsMatrix matrix);
    /// <summary>
    /// Shear is the only composing operation with no rff overload; Translate, Scale, Multiply,
    /// Rotate and RotateAt all have one.
    /// </summary>
    void Shear(float shearX, float shearY);
    void Rotate(float angle, rff order);
    void Rotate(float angle);
    void RotateAt(float angle, System.Drawing.PointF center, rff order);
    void RotateAt(float angle, System.Drawing.PointF center);
    void Reset();
    /// <summary>
    /// Clone returns a separate IGraphicsMatrix, so a caller can change a copy while keeping the
    /// original.
    /// </summary>
    IGraphicsMatrix Clone();
    bool IsIdentity();
}
