/*
 * Applies a translation or a matrix product and returns the matrix as a StyleInput.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IMatrixTransform
{
  void Translate(double offsetX, double offsetY);

  void Multiply(MatrixData matrix);

  StyleInput GetMatrix();
}
