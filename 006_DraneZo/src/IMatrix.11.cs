/*
 * Two-dimensional matrix contract built from six elements: M11, M12, M21, M22, OffsetX and
 * OffsetY. It supports cloning, inversion, reset, multiplication with an optional System.Drawing
 * MatrixOrder, translation, concatenation, and setting all six elements at once. Points and
 * vectors can be transformed, and points can also be transformed inversely.
 */
using System.Drawing.Drawing2D;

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

    void Multiply(IMatrix p0);

    void Multiply(IMatrix p0, MatrixOrder p1);

    void Translate(float p0, float p1);

    void Concatenate(IMatrix p0);

    void SetElements(float p0, float p1, float p2, float p3, float p4, float p5);

    void TransformPoint(float p0, float p1, out float p2, out float p3);

    void TransformVector(float p0, float p1, out float p2, out float p3);

    void InverseTransformPoint(float p0, float p1, out float p2, out float p3);
}
