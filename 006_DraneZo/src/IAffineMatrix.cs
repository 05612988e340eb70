/*
 * Declares a mutable 2D affine matrix over six elements, with element accessors, in-place
 * inversion and reset, multiplication with an optional System.Drawing MatrixOrder, translation and
 * appending, and point, vector and inverse point transforms returned through out parameters.
 */
using System.Drawing.Drawing2D;

internal interface IAffineMatrix
{
    float GetM11();
    float GetM12();
    float GetM21();
    float GetM22();
    float GetOffsetX();
    float GetOffsetY();
    float[] GetElements();
    IAffineMatrix Clone();
    void Invert();
    void Reset();
    void Multiply(IAffineMatrix matrix);
    void Multiply(IAffineMatrix matrix, MatrixOrder order);
    void Translate(float offsetX, float offsetY);
    void Append(IAffineMatrix matrix);
    void SetElements(float m11, float m12, float m21, float m22, float dx, float dy);
    void TransformPoint(float x, float y, out float tx, out float ty);
    void TransformVector(float x, float y, out float tx, out float ty);
    void InverseTransformPoint(float x, float y, out float tx, out float ty);
}
