/*
 * Applies a 3×3 matrix to a three-component point in place, optionally adding a translation when
 * the array holds 12 elements. Each input component and each result goes through
 * ColorMath3.Clamp01. The constructor accepts only 9- or 12-element arrays and keeps the array
 * without copying. IsScaleOnly reports whether the matrix would leave a point unchanged apart from
 * clamping.
 */
#nullable disable
using System;

internal sealed class AffineTransform
{
  /// <summary>
  /// Elements 0–8 are read as three rows, one per output component; elements 9–11, when present,
  /// are added to outputs x, y and z.
  /// </summary>
  private float[] matrix;

  public AffineTransform(float[] matrix)
  {
    if (matrix.Length != 12 && matrix.Length != 9)
      throw new ArgumentException(StringDecoder2.GetString(1580214281));
    this.matrix = matrix;
  }

  public bool IsScaleOnly()
  {
    // Off-diagonal and offset entries must be exactly zero, with no tolerance; only the diagonal
    // is checked through ColorMath3.IsNearOne.
    if (Math.Abs(this.matrix[1]) > 0f || Math.Abs(this.matrix[2]) > 0f || Math.Abs(this.matrix[3]) > 0f
      || Math.Abs(this.matrix[5]) > 0f || Math.Abs(this.matrix[6]) > 0f || Math.Abs(this.matrix[7]) > 0f)
      return false;
    if (this.matrix.Length == 12
      && (Math.Abs(this.matrix[9]) > 0f || Math.Abs(this.matrix[10]) > 0f || Math.Abs(this.matrix[11]) > 0f))
      return false;
    return ColorMath3.IsNearOne(this.matrix[0]) && ColorMath3.IsNearOne(this.matrix[4]) && ColorMath3.IsNearOne(this.matrix[8]);
  }

  public void Transform(float[] points)
  {
    float x = ColorMath3.Clamp01(points[0]);
    float y = ColorMath3.Clamp01(points[1]);
    float z = ColorMath3.Clamp01(points[2]);
    // Example: with diagonal 2, 1, 1 and no offset, input (0.3, 0.5, 0.2) gives num1 = 0.6 before
    // the final clamp.
    float num1 = this.matrix[0] * x + this.matrix[1] * y + this.matrix[2] * z;
    float num2 = this.matrix[3] * x + this.matrix[4] * y + this.matrix[5] * z;
    float num3 = this.matrix[6] * x + this.matrix[7] * y + this.matrix[8] * z;
    if (this.matrix.Length == 12)
    {
      num1 += this.matrix[9];
      num2 += this.matrix[10];
      num3 += this.matrix[11];
    }
    points[0] = ColorMath3.Clamp01(num1);
    points[1] = ColorMath3.Clamp01(num2);
    points[2] = ColorMath3.Clamp01(num3);
  }
}
