/*
 * Declares a mutable 2D affine matrix with six readable elements, in-place invert, reset, multiply
 * and translate, and point, vector and general transforms. The transforms return coordinates
 * through out parameters.
 */
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

internal interface IMatrix
{
    float GetM11();
    float GetM12();
    float GetM21();
    float GetM22();
    float GetOffsetX();
    float GetOffsetY();
    float[] GetElements();
    IMatrix Clone();
    void Invert();
    void Reset();
    void Multiply(IMatrix matrix);
    /// <summary>
    /// The System.Drawing.Drawing2D MatrixOrder argument chooses whether the other matrix is
    /// prepended or appended.
    /// </summary>
    void Multiply(IMatrix matrix, System.Drawing.Drawing2D.MatrixOrder order);
    void Translate(float dx, float dy);
    void SetMatrix(IMatrix matrix);
    void SetMatrix(float m11, float m12, float m21, float m22, float dx, float dy);
    void TransformPoint(float x, float y, out float resultX, out float resultY);
    void TransformVector(float x, float y, out float resultX, out float resultY);
    void Apply(float x, float y, out float resultX, out float resultY);
}
