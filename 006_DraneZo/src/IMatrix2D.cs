/// <summary>
/// Affine 2D matrix with four linear terms and two offsets. The void Invert, Reset, Multiply,
/// Translate and Set calls modify the matrix, while Clone yields a separate instance. Multiply can
/// take a System.Drawing MatrixOrder to choose prepend or append. The point and vector transforms
/// return results through out parameters.
/// </summary>
internal interface IMatrix2D {
    float GetM11();
    float GetM12();
    float GetM21();
    float GetM22();
    float GetOffsetX();
    float GetOffsetY();
    float[] GetElements();
    IMatrix2D Clone();
    void Invert();
    void Reset();
    void Multiply(IMatrix2D matrix);
    void Multiply(IMatrix2D matrix, System.Drawing.Drawing2D.MatrixOrder order);
    void Translate(float offsetX, float offsetY);
    void Set(IMatrix2D matrix);
    void Set(float m11, float m12, float m21, float m22, float offsetX, float offsetY);
    void TransformPoint(float x, float y, out float resultX, out float resultY);
    void TransformVector(float x, float y, out float resultX, out float resultY);
    void TransformPoints(float x, float y, out float resultX, out float resultY);
}
