/*
 * Stores a colour as four coefficients c, m, y, k plus a weight in the ParametricFunction base,
 * and converts them to RGB. One constructor takes the four values as given; the other derives them
 * from the first three entries of an array.
 */
using System;
using System.Linq;

internal sealed class DeviceCmykColor : ParametricFunction
{
	public DeviceCmykColor(float c, float m, float y, float k, float a)
		: base(a)
	{
		SetCoefficients(new float[4] { c, m, y, k });
	}

	public DeviceCmykColor(float[] cmykComponents, float a)
		: base(a)
	{
		SetBaseValue(a);
		float num = cmykComponents[0];
		float num2 = cmykComponents[1];
		float num3 = cmykComponents[2];
		// k is one minus the largest entry of the whole array, so {1, 0.5, 0} gives k = 0, c = 0,
		// m = 0.5 and y = 1.
		float num4 = cmykComponents.Max();
		float num5 = 1f - num4;
		float cyan;
		float magenta;
		float yellow;
		// A largest entry of 0 makes k = 1, and the formulas below would then divide by zero, so
		// c, m and y are set to 0.
		if (num5 == 1f)
		{
			cyan = (magenta = (yellow = 0f));
		}
		else
		{
			cyan = (1f - num - num5) / (1f - num5);
			magenta = (1f - num2 - num5) / (1f - num5);
			yellow = (1f - num3 - num5) / (1f - num5);
		}
		SetCoefficients(new float[4] { cyan, magenta, yellow, num5 });
	}

	public override RgbColor3 __na55c29a7816abba4f1fa36ad()
	{
		float num = __ndaf3611ad1171bd7ee52d614()[0];
		float num2 = __ndaf3611ad1171bd7ee52d614()[1];
		float num3 = __ndaf3611ad1171bd7ee52d614()[2];
		float num4 = __ndaf3611ad1171bd7ee52d614()[3];
		// Example: c = 0.5 and k = 0.5 give 0.5 * 0.5 + 0.5 = 0.75, so r = 0.25; Min keeps every
		// channel at or above 0.
		float r = 1f - Math.Min(1f, num * (1f - num4) + num4);
		float g = 1f - Math.Min(1f, num2 * (1f - num4) + num4);
		float b = 1f - Math.Min(1f, num3 * (1f - num4) + num4);
		return new RgbColor3(r, g, b, GetWeight());
	}

	protected override string GetOperatorName()
	{
		return StringTable5.Lookup(-844912847);
	}

	protected override ColorSpace3 CreateEvaluator()
	{
		return ColorSpace3.DeviceCmyk;
	}
}
