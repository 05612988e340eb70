/*
 * A 4x4 matrix of doubles stored as sixteen fields named by row then column, with rotation
 * builders, transpose, determinant, row and column access, multiplication and inversion. The
 * rotation builders pass each angle through AngleConverter2.avmr before Math.Cos and Math.Sin,
 * which take radians, and leave the fourth row and column as in Identity. Invert works on a flat
 * copy of the fields in the same row-major order.
 */
using System;

internal struct Matrix4
{
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M11;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M12;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M13;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M14;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M21;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M22;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M23;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M24;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M31;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M32;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M33;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M34;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M41;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M42;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M43;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal double M44;

/// <summary>
/// Arguments are taken row by row, so the fifth argument is M21, the first entry of the second row.
/// </summary>
public Matrix4(double m11, double m12, double m13, double m14, double m21, double m22, double m23, double m24, double m31, double m32, double m33, double m34, double m41, double m42, double m43, double m44)
{
M11 = m11;
M12 = m12;
M13 = m13;
M14 = m14;
M21 = m21;
M22 = m22;
M23 = m23;
M24 = m24;
M31 = m31;
M32 = m32;
M33 = m33;
M34 = m34;
M41 = m41;
M42 = m42;
M43 = m43;
M44 = m44;
}
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public static readonly Matrix4 Identity = new Matrix4(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);

public static Matrix4 FromEulerAngles(double angleX, double angleY, double angleZ)
{
// Each cosine and sine is computed once and shared by all nine rotation terms; when every cosine
// is 1 and every sine is 0, the result reduces to Identity.
double radians = AngleConverter2.avmr(angleX);
double cosX = Math.Cos(radians);
double sinX = Math.Sin(radians);
radians = AngleConverter2.avmr(angleY);
double cosY = Math.Cos(radians);
double sinY = Math.Sin(radians);
radians = AngleConverter2.avmr(angleZ);
double cosZ = Math.Cos(radians);
double sinZ = Math.Sin(radians);

// The product RotationX * RotationY * RotationZ written out with all mixed terms, so any
// combination of angles matches the separate rotations.
return new Matrix4(cosY * cosZ, cosY * sinZ, -sinY, 0, sinX * sinY * cosZ - cosX * sinZ, sinX * sinY * sinZ + cosX * cosZ, sinX * cosY, 0, cosX * sinY * cosZ + sinX * sinZ, cosX * sinY * sinZ - sinX * cosZ, cosY * cosX, 0, 0, 0, 0, 1);
}

/// <summary>
/// The sine sits at M23 and its negation at M32, so only the second and third rows and columns
/// change; RotationY and RotationZ follow the same pattern for their own axes.
/// </summary>
public static Matrix4 RotationX(double angle)
{
double radians = AngleConverter2.avmr(angle);
double cos = Math.Cos(radians);
double sin = Math.Sin(radians);

return new Matrix4(1, 0, 0, 0, 0, cos, sin, 0, 0, -sin, cos, 0, 0, 0, 0, 1);
}

public static Matrix4 RotationY(double angle)
{
double radians = AngleConverter2.avmr(angle);
double cos = Math.Cos(radians);
double sin = Math.Sin(radians);

return new Matrix4(cos, 0, -sin, 0, 0, 1, 0, 0, sin, 0, cos, 0, 0, 0, 0, 1);
}

public static Matrix4 RotationZ(double angle)
{
double radians = AngleConverter2.avmr(angle);
double cos = Math.Cos(radians);
double sin = Math.Sin(radians);

return new Matrix4(cos, sin, 0, 0, -sin, cos, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
}

public Matrix4 Transpose()
{
return new Matrix4(M11, M21, M31, M41, M12, M22, M32, M42, M13, M23, M33, M43, M14, M24, M34, M44);
}

/// <summary>
/// Expands along the first row: each entry of that row multiplies the determinant of the 3x3 minor
/// left after deleting its row and column, with signs alternating plus, minus, plus, minus.
/// </summary>
public double Determinant()
{
Matrix3 minor1 = new Matrix3(M22, M23, M24, M32, M33, M34, M42, M43, M44);
Matrix3 minor2 = new Matrix3(M21, M23, M24, M31, M33, M34, M41, M43, M44);
Matrix3 minor3 = new Matrix3(M21, M22, M24, M31, M32, M34, M41, M42, M44);
Matrix3 minor4 = new Matrix3(M21, M22, M23, M31, M32, M33, M41, M42, M43);

return M11 * minor1.Determinant() - M12 * minor2.Determinant() + M13 * minor3.Determinant() - M14 * minor4.Determinant();
}

/// <summary>
/// An index outside 0 to 3 returns HomogeneousVector.Zero instead of throwing; GetRow follows the
/// same rule.
/// </summary>
public HomogeneousVector GetColumn(int index)
{
switch (index)
{
case 0:
return new HomogeneousVector(M11, M21, M31, M41);
case 1:
return new HomogeneousVector(M12, M22, M32, M42);
case 2:
return new HomogeneousVector(M13, M23, M33, M43);
case 3:
return new HomogeneousVector(M14, M24, M34, M44);
}

return HomogeneousVector.Zero;
}

public HomogeneousVector GetRow(int index)
{
switch (index)
{
case 0:
return new HomogeneousVector(M11, M12, M13, M14);
case 1:
return new HomogeneousVector(M21, M22, M23, M24);
case 2:
return new HomogeneousVector(M31, M32, M33, M34);
case 3:
return new HomogeneousVector(M41, M42, M43, M44);
}

return HomogeneousVector.Zero;
}

/// <summary>
/// Entry (i, j) of the result comes from row i of left and column j of right through DotWith, so
/// the order of the operands matters.
/// </summary>
public static Matrix4 operator *(Matrix4 left, Matrix4 right)
{
return new Matrix4(
left.GetRow(0).DotWith(right.GetColumn(0)),
left.GetRow(0).DotWith(right.GetColumn(1)),
left.GetRow(0).DotWith(right.GetColumn(2)),
left.GetRow(0).DotWith(right.GetColumn(3)),
left.GetRow(1).DotWith(right.GetColumn(0)),
left.GetRow(1).DotWith(right.GetColumn(1)),
left.GetRow(1).DotWith(right.GetColumn(2)),
left.GetRow(1).DotWith(right.GetColumn(3)),
left.GetRow(2).DotWith(right.GetColumn(0)),
left.GetRow(2).DotWith(right.GetColumn(1)),
left.GetRow(2).DotWith(right.GetColumn(2)),
left.GetRow(2).DotWith(right.GetColumn(3)),
left.GetRow(3).DotWith(right.GetColumn(0)),
left.GetRow(3).DotWith(right.GetColumn(1)),
left.GetRow(3).DotWith(right.GetColumn(2)),
left.GetRow(3).DotWith(right.GetColumn(3)));
}

/// <summary>
/// Gauss-Jordan inversion in place with full pivoting. Tracing diag(2, 1, 1, 1): the pivot 2
/// becomes 0.5, the other pivots stay 1, and the result is diag(0.5, 1, 1, 1). A singular input
/// returns Identity instead of throwing.
/// </summary>
public Matrix4 Invert()
{
double[] values = new double[]
{ M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };

double maxValue = 0;
int k, row, col;
double temp;
int other, diagonal;
int[] pivotRows, pivotCols;

// index first sizes the two pivot arrays at 4 and is then reused as a scratch position.
int index = 4;

pivotRows = new int[index];
pivotCols = new int[index];

for (k = 0; k < 4; k++)
{
maxValue = 0;
// Searches only the rows and columns from k onward, those not yet processed, for the entry of
// largest magnitude.
for (row = k; row < 4; row++)
{
for (col = k; col < 4; col++)
{
diagonal = row * 4 + col;
temp = Math.Abs(values[diagonal]);
if (temp > maxValue)
{
maxValue = temp;
pivotRows[k] = row;
pivotCols[k] = col;
}
}
}

// Only an exactly zero maximum counts as singular, since every remaining entry is then zero and no
// pivot exists.
if (maxValue == 0)
{
return Identity;
}

// Row and column swaps move the chosen pivot onto the diagonal at (k, k), and both are recorded so
// they can be undone at the end.
if (pivotRows[k] != k)
{
for (col = 0; col < 4; col++)
{
index = k * 4 + col;
other = pivotRows[k] * 4 + col;
temp = values[index];
values[index] = values[other];
values[other] = temp;
}
}
if (pivotCols[k] != k)
{
for (row = 0; row < 4; row++)
{
index = row * 4 + k;
other = row * 4 + pivotCols[k];
temp = values[index];
values[index] = values[other];
values[other] = temp;
}
}

diagonal = k * 4 + k;
// The float literal 1.0f is exactly 1 and is promoted to double, so the reciprocal is computed in
// double precision; the pivot row is then scaled by it.
values[diagonal] = 1.0f / (values[diagonal]);
for (col = 0; col < 4; col++)
{
if (col != k)
{
index = k * 4 + col;
values[index] = values[index] * values[diagonal];
}
}
// Elimination reads the pivot column before that column is overwritten, which is why the column
// scaling comes after this loop.
for (row = 0; row < 4; row++)
{
if (row != k)
{
for (col = 0; col < 4; col++)
{
if (col != k)
{
index = row * 4 + col;
values[index] = values[index] - values[row * 4 + k] * values[k * 4 + col];
}
}
}
}
for (row = 0; row < 4; row++)
{
if (row != k)
{
index = row * 4 + k;
values[index] = -values[index] * values[diagonal];
}
}
}

// Swaps are undone in reverse order with their roles exchanged: a recorded column swap is undone
// on rows and a recorded row swap on columns, because permuting the input permutes the inverse in
// transposed form.
for (k = 3; k >= 0; k--)
{
if (pivotCols[k] != k)
{
for (col = 0; col < 4; col++)
{
index = k * 4 + col;
other = pivotCols[k] * 4 + col;
temp = values[index];
values[index] = values[other];
values[other] = temp;
}
}
if (pivotRows[k] != k)
{
for (row = 0; row < 4; row++)
{
index = row * 4 + k;
other = row * 4 + pivotRows[k];
temp = values[index];
values[index] = values[other];
values[other] = temp;
}
}
}

return new Matrix4(values[0], values[1], values[2], values[3], values[4], values[5], values[6], values[7], values[8], values[9], values[10], values[11], values[12], values[13], values[14], values[15]);
}
}
