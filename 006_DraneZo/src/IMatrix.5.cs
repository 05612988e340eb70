/// <summary>
/// Declares a 2D transform contract built from six float components named like the System.Drawing
/// matrix (M11, M12, M21, M22, OffsetX, OffsetY). It offers in-place mutators, composition ordered
/// by a MatrixOrder, and point and vector mapping through out parameters.
/// </summary>
internal interface IMatrix
{
    float M11();
    float M12();
    float M21();
    float M22();
    float OffsetX();
    float OffsetY();
    float[] Elements();
    IMatrix Clone();
    void Reset();
    void Invert();
    void Multiply(IMatrix matrix);
    void Multiply(IMatrix matrix, global::System.Drawing.Drawing2D.MatrixOrder order);
    void Translate(float x, float y);
    void Assign(IMatrix matrix);
    void Assign(float m11, float m12, float m21, float m22, float offsetX, float offsetY);
    void TransformPoint(float x, float y, out float resultX, out float resultY);
    void TransformVector(float x, float y, out float resultX, out float resultY);
    void InverseTransformPoint(float x, float y, out float resultX, out float resultY);
}
