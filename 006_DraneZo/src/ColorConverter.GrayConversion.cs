/*
 * Handles a single-component gray color space. Convert copies the one input value into three equal
 * components and passes them to ConvertComponents. ConvertToRgb raises the first input value to a
 * gamma read from the dictionary and scales each white-point component by the result. The gamma is
 * 1 when the dictionary lacks its key. IsValidInput adds a 0-to-1 range check on top of the base
 * checks.
 */
using System;

internal sealed partial class ColorConverter : ColorConverterBase
{
	public ColorConverter(INodeList nodes, ITextValue2 value)
		: this(nodes)
	{
		textValue = value;
	}

	public override void Convert(double[] input, double[] output)
	{
		double num = input[0];
		// For example, input {0.4} becomes {0.4, 0.4, 0.4}.
		ConvertComponents(new double[3] { num, num, num }, output);
	}

	public override ColorSpaceKind GetSpaceKind()
	{
		return ColorSpaceKind.CalGray;
	}

	public override int GetComponentCount()
	{
		return 1;
	}

	public override IAttributeCollection2 CreateColorInfo()
	{
		return new DefaultColorInfo();
	}

	protected override bool IsValidInput(double[] input)
	{
		if (!base.IsValidInput(input))
		{
			return false;
		}
		double[] array = input;
		foreach (double num in array)
		{
			// The base checks run first. After that, any component below 0 or above 1 rejects the
			// whole input.
			if (num < 0.0 || num > 1.0)
			{
				return false;
			}
		}
		return true;
	}

	public override double[] ConvertToRgb(double[] input)
	{
		if (input == null || input.Length == 0)
		{
			throw new ArgumentException(StringTable2.GetString2(2122307796));
		}
		double num = input[0];
		// Only input[0] is used. For example, with input 0.5, gamma 2 and a white-point X of 0.9,
		// the result is 0.9 * 0.25 = 0.225.
		double num2 = GetWhitePoint()[0] * Math.Pow(num, GetGamma());
		double num3 = GetWhitePoint()[1] * Math.Pow(num, GetGamma());
		double num4 = GetWhitePoint()[2] * Math.Pow(num, GetGamma());
		return new double[3] { num2, num3, num4 };
	}

	protected double GetGamma()
	{
		if (GetDictionary().ContainsKey(StringTable2.GetString2(2122156202)))
		{
			double result = GetDictionary()[StringTable2.GetString2(2122156202)].GetBaseUri().ToDouble();
			return result;
		}
		// With the default gamma of 1, each output is just the white point scaled linearly by the
		// input.
		return 1.0;
	}
}
