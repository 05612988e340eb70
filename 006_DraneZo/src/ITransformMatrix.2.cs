/// <summary>
/// 2D matrix with M11, M12, M21 and M22 elements and offsets, readable singly or as an array. It
/// can be cloned, inverted, reset, multiplied with an optional MatrixOrder, translated or
/// reassigned. Scale, Shear and TransformPoint take x and y and return results through out
/// parameters.
/// </summary>
internal interface ITransformMatrix
{
    float GetM11();

    float GetM12();

    float GetM21();

    float GetM22();

    float GetOffsetX();

    float GetOffsetY();

    float[] ToArray();

    ITransformMatrix Clone();

    void Invert();

    void Reset();

    void Multiply(ITransformMatrix matrix);

    void Multiply(ITransformMatrix matrix, System.Drawing.Drawing2D.MatrixOrder order);

    void Translate(float x, float y);

    void SetElements(ITransformMatrix matrix);

    void SetElements(float m11, float m12, float m21, float m22, float dx, float dy);

    void Scale(float x, float y, out float resultX, out float resultY);

    void Shear(float x, float y, out float resultX, out float resultY);

    void TransformPoint(float x, float y, out float resultX, out float resultY);
}
