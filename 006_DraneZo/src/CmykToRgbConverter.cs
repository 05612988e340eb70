/*
 * Converts CMYK colors with components in [0,1] to RGB. Convert and ConvertMany both go through
 * LookupRgb, which blends the 16 surrounding nodes of a four-dimensional grid held in lookupTable
 * and scales the result to [0,1]. ApproximateRgb is a separate formula that blends fixed constants
 * over the corners of the CMYK unit cube without the table. ApplyTransform only forwards sample
 * pairs to an accumulator built from the two constructor streams.
 */
using System;

internal sealed class CmykToRgbConverter : ColorConverterBase
{
	private readonly SampleAccumulator accumulator;

	private static byte[,] lookupTable;

	public CmykToRgbConverter(System.IO.Stream stream, System.IO.Stream stream2)
	{
		accumulator = new SampleAccumulator(stream, stream2);
	}

	public void ApplyTransform(double[] p1, double[] p2)
	{
		accumulator.AddSamples(p1, p2);
	}

	public override double[] Convert(double[] p1, double[] p2)
	{
		LookupRgb(p1, p2, usePresetArray: true);
		return p2;
	}

	public override double[] ConvertMany(double[] p1, double[] p2, int p3)
	{
		// The base class's quadBuffer and tripleBuffer are reused for every pixel instead of
		// allocating new arrays. p1 holds p3 packed groups of four values, and p2 receives p3
		// groups of three.
		double[] array = quadBuffer;
		double[] array2 = tripleBuffer;
		int num = 0;
		int num2 = 0;
		for (int i = 0; i < p3; i++)
		{
			array[0] = p1[num++];
			array[1] = p1[num++];
			array[2] = p1[num++];
			array[3] = p1[num++];
			LookupRgb(array, array2, usePresetArray: true);
			p2[num2++] = array2[0];
			p2[num2++] = array2[1];
			p2[num2++] = array2[2];
		}
		return p2;
	}

	public override ColorSpaceKind2 GetHeader()
	{
		return ColorSpaceKind2.FourComponentWithIcc;
	}

	public override ColorSpaceKind GetFilter()
	{
		return ColorSpaceKind.DeviceCMYK;
	}

	public override int GetBitsPerComponent()
	{
		return 4;
	}

	public override IDataSource2 GetDecodeParms()
	{
		return new CmykColorSpace();
	}

	public override IStreamObject GetResources()
	{
		INamedValue colorSpace = GetColorSpace();
		return colorSpace;
	}

	protected override bool IsValidInput(double[] p1)
	{
		if (!base.IsValidInput(p1))
		{
			return false;
		}
		// Besides the base check, each component must lie in [0,1]; any value outside rejects the
		// whole input.
		foreach (double num in p1)
		{
			if (num < 0.0 || num > 1.0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Each product of c or 1−c, m or 1−m, y or 1−y and k or 1−k weighs one corner, and the weights
	/// always sum to 1. Those weights, scaled by per-channel constants, are summed. Input (0,0,0,0)
	/// gives weight 1 to the first term, so the output is (1,1,1). Input (0,0,0,1) gives (0.1373,
	/// 0.1216, 0.1255).
	/// </summary>
	internal static void ApproximateRgb(double[] p1, double[] p2)
	{
		double num = p1[0];
		double num2 = p1[1];
		double num3 = p1[2];
		double num4 = p1[3];
		double num5 = 1.0 - num;
		double num6 = 1.0 - num2;
		double num7 = 1.0 - num3;
		double num8 = 1.0 - num4;
		double num9 = num5 * num6 * num7 * num8;
		double num10 = num9;
		double num11 = num9;
		double num12 = num9;
		num9 = num5 * num6 * num7 * num4;
		num10 += 0.1373 * num9;
		num11 += 0.1216 * num9;
		num12 += 0.1255 * num9;
		num9 = num5 * num6 * num3 * num8;
		num10 += num9;
		num11 += 0.949 * num9;
		num9 = num5 * num6 * num3 * num4;
		num10 += 0.1098 * num9;
		num11 += 0.102 * num9;
		num9 = num5 * num2 * num7 * num8;
		num10 += 0.9255 * num9;
		num12 += 0.549 * num9;
		num9 = num5 * num2 * num7 * num4;
		num10 += 0.1412 * num9;
		num9 = num5 * num2 * num3 * num8;
		num10 += 0.9294 * num9;
		num11 += 0.1098 * num9;
		num12 += 0.1412 * num9;
		num9 = num5 * num2 * num3 * num4;
		num10 += 0.1333 * num9;
		num9 = num * num6 * num7 * num8;
		num11 += 0.6784 * num9;
		num12 += 0.9373 * num9;
		num9 = num * num6 * num7 * num4;
		num11 += 0.0588 * num9;
		num12 += 0.1412 * num9;
		num9 = num * num6 * num3 * num8;
		num11 += 0.651 * num9;
		num12 += 0.3137 * num9;
		num9 = num * num6 * num3 * num4;
		num11 += 0.0745 * num9;
		num9 = num * num2 * num7 * num8;
		num10 += 0.1804 * num9;
		num11 += 0.1922 * num9;
		num12 += 0.5725 * num9;
		num9 = num * num2 * num7 * num4;
		num12 += 0.0078 * num9;
		num9 = num * num2 * num3 * num8;
		num10 += 0.2118 * num9;
		num11 += 0.2119 * num9;
		num12 += 0.2235 * num9;
		p2[0] = num10;
		p2[1] = num11;
		p2[2] = num12;
	}

	internal static void LookupRgb(double[] p1, double[] p2, bool usePresetArray)
	{
		double num = p1[0];
		double num2 = p1[1];
		double num3 = p1[2];
		double num4 = p1[3];
		// Each component is clamped to [0,1] first, so the grid indices below stay in range.
		num = ((num < 0.0) ? 0.0 : ((num > 1.0) ? 1.0 : num));
		num2 = ((num2 < 0.0) ? 0.0 : ((num2 > 1.0) ? 1.0 : num2));
		num3 = ((num3 < 0.0) ? 0.0 : ((num3 > 1.0) ? 1.0 : num3));
		num4 = ((num4 < 0.0) ? 0.0 : ((num4 > 1.0) ? 1.0 : num4));
		// C and K are split into 7 steps and M and Y into 15, giving 8×16×16×8 nodes. For example
		// C = 0.5 gives 3.5, so the base index is 3 and the fraction is 0.5.
		int num5 = (int)(num * 7.0);
		int num6 = (int)(num2 * 15.0);
		int num7 = (int)(num3 * 15.0);
		int num8 = (int)(num4 * 7.0);
		double num9 = num * 7.0 - (double)num5;
		double num10 = num2 * 15.0 - (double)num6;
		double num11 = num3 * 15.0 - (double)num7;
		double num12 = num4 * 7.0 - (double)num8;
		// Node strides are 2048, 128, 8 and 1. The largest index is 7·2048 + 15·128 + 15·8 + 7 =
		// 16383, so lookupTable needs 16384 rows of three values.
		int num13 = num5 * 2048 + num6 * 128 + num7 * 8 + num8;
		// At the top level of an axis the neighbor stays on the base node. The fraction there is
		// 0, so the duplicate node adds no weight.
		int num14 = ((num5 >= 7) ? num13 : (num13 + 2048));
		int num15 = ((num6 >= 15) ? num13 : (num13 + 128));
		int num16 = ((num7 >= 15) ? num13 : (num13 + 8));
		int num17 = ((num8 >= 7) ? num13 : (num13 + 1));
		double num18 = 0.0;
		double num19 = 0.0;
		double num20 = 0.0;
		// Bits 0 to 3 of i pick, per axis C, M, Y and K, either the neighbor with weight equal to
		// the fraction or the base node with weight 1 minus the fraction.
		for (int i = 0; i < 16; i++)
		{
			int num21 = num13;
			double num22;
			if ((i & 1) != 0)
			{
				num21 += num14 - num13;
				num22 = num9;
			}
			else
			{
				num22 = 1.0 - num9;
			}
			double num23;
			if ((i & 2) != 0)
			{
				num21 += num15 - num13;
				num23 = num10;
			}
			else
			{
				num23 = 1.0 - num10;
			}
			double num24;
			if ((i & 4) != 0)
			{
				num21 += num16 - num13;
				num24 = num11;
			}
			else
			{
				num24 = 1.0 - num11;
			}
			double num25;
			if ((i & 8) != 0)
			{
				num21 += num17 - num13;
				num25 = num12;
			}
			else
			{
				num25 = 1.0 - num12;
			}
			double num26 = num22 * num23 * num24 * num25;
			num18 += (double)(int)lookupTable[num21, 0] * num26;
			num19 += (double)(int)lookupTable[num21, 1] * num26;
			num20 += (double)(int)lookupTable[num21, 2] * num26;
		}
		// Table values are summed in the 0–255 range; the clamp keeps rounding from leaving it.
		if (num18 < 0.0)
		{
			num18 = 0.0;
		}
		if (num18 > 255.0)
		{
			num18 = 255.0;
		}
		if (num19 < 0.0)
		{
			num19 = 0.0;
		}
		if (num19 > 255.0)
		{
			num19 = 255.0;
		}
		if (num20 < 0.0)
		{
			num20 = 0.0;
		}
		if (num20 > 255.0)
		{
			num20 = 255.0;
		}
		// When true, the result is scaled to [0,1]. Both callers here pass true.
		if (usePresetArray)
		{
			double num27 = 1.0 / 255.0;
			p2[0] = num18 * num27;
			p2[1] = num19 * num27;
			p2[2] = num20 * num27;
		}
		else
		{
			p2[0] = num18;
			p2[1] = num19;
			p2[2] = num20;
		}
	}
}
