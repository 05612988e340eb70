/*
 * Affine 2D matrix contract over float elements, with getters for the elements, cloning,
 * inversion, reset, multiplication, translation, and point and vector transforms, including an
 * inverse point transform.
 */
using System.Drawing.Drawing2D;

#nullable disable
internal interface IMatrixTransform
{
  float GetScaleX();

  float GetItems();

  float GetOffsetY();

  float GetShearY();

  float GetScaleY();

  float GetTranslateX();

  float[] GetElements();

  IMatrixTransform Clone();

  void Invert();

  void Reset();

  void Multiply(IMatrixTransform p0);

  /// <summary>
  /// MatrixOrder is the System.Drawing.Drawing2D enum that chooses whether the other matrix is
  /// prepended or appended.
  /// </summary>
  void Multiply(
    IMatrixTransform p0,
    MatrixOrder p1);

  void Translate(float p0, float p1);

  void SetElements(IMatrixTransform p0);

  void SetElements(
    float p0,
    float p1,
    float p2,
    float p3,
    float p4,
    float p5);

  void TransformPoint(
    float p0,
    float p1,
    out float p2,
    out float p3);

  void TransformVector(
    float p0,
    float p1,
    out float p2,
    out float p3);

  void InverseTransformPoint(
    float p0,
    float p1,
    out float p2,
    out float p3);
}
