/*
 * Value type for a 3x3 matrix of doubles with identity, transpose, determinant and inverse. Each
 * operation returns a new matrix and leaves the receiver unchanged, and the fields are hidden from
 * the debugger's variable view.
 */
using System.Diagnostics;

namespace Aspose.Cells;

internal struct Matrix3
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double M11;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double M12;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double M13;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double M21;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double M22;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double M23;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double M31;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double M32;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double M33;

	public Matrix3(double m11, double m12, double m13, double m21, double m22, double m23, double m31, double m32, double m33)
	{
		M11 = m11;
		M12 = m12;
		M13 = m13;
		M21 = m21;
		M22 = m22;
		M23 = m23;
		M31 = m31;
		M32 = m32;
		M33 = m33;
	}

	private double Cofactor(double a, double b, double c, double d, double determinant)
	{
		return (a * d - b * c) / determinant;
	}

	public static Matrix3 Identity()
	{
		return new Matrix3(1.0, 0.0, 0.0, 0.0, 1.0, 0.0, 0.0, 0.0, 1.0);
	}

	public Matrix3 Transpose()
	{
		return new Matrix3(M11, M21, M31, M12, M22, M32, M13, M23, M33);
	}

	public double Determinant()
	{
		// Expanded by the rule of Sarrus: three products along the down-right diagonals minus
		// three along the down-left ones.
		return M11 * M22 * M33 + M12 * M23 * M31 + M13 * M21 * M32 - M13 * M22 * M31 - M11 * M23 * M32 - M12 * M21 * M33;
	}

	public Matrix3 Inverse()
	{
		double determinant = Determinant();
		// A singular matrix yields the identity instead of an exception; only an exact zero counts
		// as singular.
		if (determinant == 0.0)
		{
			return Identity();
		}
		// Entries are the adjugate divided by the determinant, each a signed 2x2 minor in
		// transposed position. For diag(2, 4, 5) the determinant is 40 and M11 becomes (4*5 -
		// 0*0)/40 = 0.5.
		return new Matrix3(Cofactor(M22, M23, M32, M33, determinant), 0.0 - Cofactor(M12, M13, M32, M33, determinant), Cofactor(M12, M13, M22, M23, determinant), 0.0 - Cofactor(M21, M23, M31, M33, determinant), Cofactor(M11, M13, M31, M33, determinant), 0.0 - Cofactor(M11, M13, M21, M23, determinant), Cofactor(M21, M22, M31, M32, determinant), 0.0 - Cofactor(M11, M12, M31, M32, determinant), Cofactor(M11, M12, M21, M22, determinant));
	}
}
