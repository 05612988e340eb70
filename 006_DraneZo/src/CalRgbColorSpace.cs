using System;

internal sealed partial class CalRgbColorSpace : ColorConverter3
{
	private double[] gammaValues;
	private double[] matrixValues;
	
	public CalRgbColorSpace(IMutableNodeList nodes, INamedValue lookup) : this(nodes)
	{
		this.lookupTable = lookup;
	}

	/// <summary>
	/// Decode arrays are ignored and the input is returned as is.
	/// </summary>
	public override double[] ApplyDecode(double[] values, double[] decode)
	{
		return values;
	}

	public override byte[] ApplyDecode(byte[] values, byte[] decode)
	{
		return values;
	}

	public override double[] ApplyDecodeRange(double[] values, double[] decode, int count)
	{
		return values;
	}

	public override byte[] ApplyDecodeRange(byte[] values, byte[] decode, int count)
	{
		return values;
	}

	public override ColorSpaceKind GetFilter()
	{
		return ColorSpaceKind.CalRGB;
	}

	public override int GetBitsPerComponent()
	{
		return 3;
	}

	public override IDataSource2 GetDecodeParms()
	{
		return new RgbColorSpace();
	}

	protected override bool IsValidInput(double[] values)
	{
		if (!base.IsValidInput(values))
		{
			return false;
		}
		double[] array = values;
		for (int i = 0; i < array.Length; i++)
		{
			double value = array[i];
			// Every component must be within 0 to 1 inclusive.
			if (value < 0d || value > 1d)
			{
				return false;
			}
		}
		return true;
	}

	public override double[] Transform(double[] values)
	{
		double red = values[0];
		double green = values[1];
		double blue = values[2];
		// The matrix is read column-wise: indices 0, 3 and 6 give the X row.
		double xr = GetMatrix()[0];
		double xg = GetMatrix()[3];
		double xb = GetMatrix()[6];
		double yr = GetMatrix()[1];
		double yg = GetMatrix()[4];
		double yb = GetMatrix()[7];
		double zr = GetMatrix()[2];
		double zg = GetMatrix()[5];
		double zb = GetMatrix()[8];
		// Each component is raised to its own gamma; 0.5 with gamma 2.2 gives about 0.218.
		double r = System.Math.Pow(red, GetGamma()[0]);
		double g = System.Math.Pow(green, GetGamma()[1]);
		double b = System.Math.Pow(blue, GetGamma()[2]);
		// Each result is divided by the matching value from GetFirstValues, so a zero there yields
		// infinity or NaN.
		double x = (xr * r + xg * g + xb * b) / GetFirstValues()[0];
		double y = (yr * r + yg * g + yb * b) / GetFirstValues()[1];
		double z = (zr * r + zg * g + zb * b) / GetFirstValues()[2];
		return new double[3] { x, y, z };
	}
}
