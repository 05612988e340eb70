/// <summary>
/// Two-dimensional affine transform in the System.Drawing layout: a 2x2 linear part (M11, M12, M21,
/// M22) plus OffsetX and OffsetY, six numbers in all. It can be cloned, inverted, reset and
/// translated. It can be combined with another transform, where MatrixOrder chooses prepend or
/// append. It maps points and vectors forward and maps points back through the inverse.
/// </summary>
internal interface IMatrixTransform
{
    float GetM11();
    float GetM12();
    float GetM21();
    float GetM22();
    float GetOffsetX();
    float GetOffsetY();
    float[] GetElements();
    IMatrixTransform Clone();
    void Invert();
    void Reset();
    void Multiply(IMatrixTransform matrix);
    void Multiply(IMatrixTransform matrix, System.Drawing.Drawing2D.MatrixOrder order);
    void Translate(float offsetX, float offsetY);
    void Concat(IMatrixTransform matrix);
    void SetElements(float m11, float m12, float m21, float m22, float offsetX, float offsetY);
    void TransformPoint(float x, float y, out float resultX, out float resultY);
    void TransformVector(float x, float y, out float resultX, out float resultY);
    void InverseTransformPoint(float x, float y, out float resultX, out float resultY);
}
