/// <summary>
/// Classifies a 2×2 transform by its a, b, c, d coefficients. IsIdentity compares each coefficient
/// with the identity matrix. IsAxisAligned accepts a matrix that lies within 1e-5 of one of four
/// quarter-turn rotations. Failing that, it accepts one whose angle, derived from a and b, lies
/// near a multiple of π/2.
/// </summary>
internal static class MatrixExtensions
{
	/// <summary>
	/// Each table holds coefficients in a, b, c, d order, matching the array built in
	/// IsAxisAligned.
	/// </summary>
	private static readonly double[] Identity = new double[4] { 1.0, 0.0, 0.0, 1.0 };

	private static readonly double[] Rotate90 = new double[4] { 0.0, -1.0, 1.0, 0.0 };

	private static readonly double[] Rotate180 = new double[4] { -1.0, 0.0, 0.0, -1.0 };

	private static readonly double[] Rotate270 = new double[4] { 0.0, 1.0, -1.0, 0.0 };

	internal static bool IsIdentity(this TransformMatrix2 eMTField)
	{
		if (!PdfUtilities.AreDoublesEqual(eMTField.GetA(), 1.0))
		{
			return false;
		}
		if (!PdfUtilities.AreDoublesEqual(eMTField.GetB(), 0.0))
		{
			return false;
		}
		if (!PdfUtilities.AreDoublesEqual(eMTField.GetC(), 0.0))
		{
			return false;
		}
		return PdfUtilities.AreDoublesEqual(eMTField.GetD(), 1.0);
	}

	internal static bool IsAxisAligned(this TransformMatrix2 eMTField)
	{
		double[] coefficients = new double[4]
		{
			eMTField.GetA(),
			eMTField.GetB(),
			eMTField.GetC(),
			eMTField.GetD()
		};
		if (PdfUtilities.AreArraysClose(coefficients, Identity, 1E-05) || PdfUtilities.AreArraysClose(coefficients, Rotate90, 1E-05) || PdfUtilities.AreArraysClose(coefficients, Rotate180, 1E-05) || PdfUtilities.AreArraysClose(coefficients, Rotate270, 1E-05))
		{
			return true;
		}
		// This fallback reads only a and b, so c and d do not affect the result here; it also
		// covers matrices that the exact tables above reject.
		double angle = System.Math.Abs(PdfUtilities.ComputeQuadrantAngle(eMTField.GetA(), eMTField.GetB(), 1E-05));
		if (!PdfUtilities.AreDoublesClose(angle, 0.0, 1E-05) && !PdfUtilities.AreDoublesClose(angle, System.Math.PI / 2.0, 1E-05) && !PdfUtilities.AreDoublesClose(angle, System.Math.PI, 1E-05))
		{
			return PdfUtilities.AreDoublesClose(angle, 3.0 * System.Math.PI / 2.0, 1E-05);
		}
		return true;
	}
}
