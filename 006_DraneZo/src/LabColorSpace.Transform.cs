/*
 * A three-channel L*a*b* color space with per-color and packed-block transforms, a gamut test, and
 * conversion to XYZ against the white point.
 */
using System;

internal sealed partial class LabColorSpace : ColorSpace5
{
	private double[] range;

	private double[] inputBuffer = new double[3];

	public LabColorSpace(IItemList3 items)
		: base(items)
	{
	}

	public LabColorSpace(IItemList3 items, INamedValue name)
		: this(items)
	{
		namedValue = name;
	}

	public override double[] Transform(double[] input, double[] output)
	{
		TransformColor(input, output);
		return output;
	}

	/// <summary>
	/// Arrays hold count packed L,a,b triplets; each triplet goes through the shared instance
	/// buffers and is copied out before the next overwrites them.
	/// </summary>
	public override double[] TransformBlock(double[] input, double[] output, int count)
	{
		double[] source = inputBuffer;
		double[] converted = outputBuffer;
		int inputIndex = 0;
		int outputIndex = 0;
		for (int i = 0; i < count; i++)
		{
			source[0] = input[inputIndex++];
			source[1] = input[inputIndex++];
			source[2] = input[inputIndex++];
			converted = Transform(source, converted);
			output[outputIndex++] = converted[0];
			output[outputIndex++] = converted[1];
			output[outputIndex++] = converted[2];
		}
		return output;
	}

	public override ColorSpaceKind4 Kind()
	{
		return ColorSpaceKind4.Lab;
	}

	public override int Dimensions()
	{
		return 3;
	}

	public override IAnnotationCollection2 Observer()
	{
		return new StandardObserver();
	}

	protected override bool IsInGamut(double[] values)
	{
		if (!base.IsInGamut(values))
		{
			return false;
		}
		// L must lie in 0..100; GetRange() holds a-min, a-max, b-min and b-max, in that order.
		if (values[0] < 0.0 || values[0] > 100.0)
		{
			return false;
		}
		if (values[1] < GetRange()[0] || values[1] > GetRange()[1])
		{
			return false;
		}
		if (values[2] < GetRange()[2] || values[2] > GetRange()[3])
		{
			return false;
		}
		return true;
	}

	public override double[] ToXyz(double[] values)
	{
		double lightness;
		double aStar;
		double bStar;
		if (values == null || values.Length != 3)
		{
			throw new ArgumentException(StringTable5.Lookup(-844757959));
		}
		lightness = values[0];
		aStar = values[1];
		bStar = values[2];
		// Example: L=100 and a=b=0 give fy=fx=fz=1, each inverse is 1, so XYZ equals the white
		// point; L=0 gives fy=4/29 and Y=0.
		double fy = (lightness + 16.0) / 116.0;
		double fx = fy + aStar / 500.0;
		double fz = fy - bStar / 200.0;
		double x = GetWhitePoint()[0] * LabInverse(fx);
		double y = GetWhitePoint()[1] * LabInverse(fy);
		double z = GetWhitePoint()[2] * LabInverse(fz);
		return new double[3] { x, y, z };
	}

	private double LabInverse(double value)
	{
		// Both branches meet at 6/29: cubing gives 216/24389, and 108/841*(2/29) gives the same
		// value.
		if (value >= 6.0 / 29.0)
		{
			return value * value * value;
		}
		return 108.0 / 841.0 * (value - 4.0 / 29.0);
	}
}
