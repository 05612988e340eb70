/// <summary>
/// Holds the six coefficients of a 2D affine transform (four matrix terms and two translations).
/// The constructor sets them once, no shown member changes them, and each getter returns one field
/// without arithmetic.
/// </summary>
internal sealed class AffineTransform : PointBase
{
private double m11;

		private double m21;

		private double dx;

		private double m12;

		private double m22;

		private double dy;

		public AffineTransform(double m11, double m12, double m21, double m22, double dx, double dy)
		{
			this.m11 = m11;
			this.m12 = m12;
			this.m21 = m21;
			this.m22 = m22;
			this.dx = dx;
			this.dy = dy;
		}

		public double GetM11()
		{
return m11;		}

		public double GetM12()
		{
return m12;		}

		public double GetM21()
		{
return m21;		}

		public double GetM22()
		{
return m22;		}

		public double GetDx()
		{
return dx;		}

		public double GetDy()
		{
return dy;		}
}
