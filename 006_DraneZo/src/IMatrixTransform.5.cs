/// <summary>
/// COM-visible affine matrix made of six floats: M11, M12, M21 and M22 plus OffsetX and OffsetY,
/// each with its own getter and setter, and readable together through GetElements. It maps single
/// points and rectangles, while TransformPoints returns void, so its results come back through the
/// passed array. Translate, Scale, Multiply, Rotate and RotateAt each have an overload taking a
/// TransformOrder and one that leaves the order to the implementation. IsInvertible can be checked
/// before Invert, and Reset and IsIdentity cover the identity state.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IMatrixTransform {
    bool IsIdentity();
    void Reset();
    float GetM11();
    void SetM11(float value);
    float GetM12();
    void SetM12(float value);
    float GetM21();
    void SetM21(float value);
    float GetM22();
    void SetM22(float value);
    float GetOffsetX();
    void SetOffsetX(float value);
    float GetOffsetY();
    void SetOffsetY(float value);
    float[] GetElements();
    System.Drawing.PointF TransformPoint(System.Drawing.PointF point);
    void TransformPoints(System.Drawing.PointF[] points);
    System.Drawing.RectangleF TransformRect(System.Drawing.RectangleF rect);
    void Translate(float dx, float dy, TransformOrder order);
    void Translate(float dx, float dy);
    void Scale(float sx, float sy, TransformOrder order);
    void Scale(float sx, float sy);
    void Multiply(IMatrixTransform matrix, TransformOrder order);
    void Multiply(IMatrixTransform matrix);
    void Shear(float shearX, float shearY);
    void Rotate(float angle, TransformOrder order);
    void Rotate(float angle);
    void RotateAt(float angle, System.Drawing.PointF center, TransformOrder order);
    void RotateAt(float angle, System.Drawing.PointF center);
    void Invert();
    IMatrixTransform Clone();
    bool IsInvertible();
}
