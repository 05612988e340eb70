/*
 * Parametric tone curve. Deserialize checks the tag, reads the function type and then the number
 * of fixed-point parameters that type needs. Evaluate clamps the input to 0..1 and applies the
 * matching piecewise power formula.
 */
using System;

internal sealed class TransferFunction2 : CurveInterpolator2
{
	private short functionType;

	public override void Deserialize(BigEndianReader6 reader)
	{
		tag = (ChunkTag)(int)reader.ReadUInt32BigEndian();
		ValidateKind();
		reserved = reader.ReadUInt32BigEndian();
		functionType = (short)reader.ReadUInt16BigEndian();
		reader.ReadUInt16BigEndian();
		// Types 0 to 4 take 1, 3, 4, 5 and 7 parameters. Any other type reads none and leaves
		// samples unchanged.
		int count = functionType switch
		{
			0 => 1, 
			1 => 3, 
			2 => 4, 
			3 => 5, 
			4 => 7, 
			_ => 0, 
		};
		if (count != 0)
		{
			samples = reader.ReadFixedPoint32s(count);
		}
	}

	/// <summary>
	/// Type 0 is flat only when its exponent is near one. Unknown types count as flat, matching
	/// Evaluate, which returns the input for them.
	/// </summary>
	public override bool IsFlat()
	{
		return functionType switch
		{
			0 => ColorMath3.IsNearOne(samples[0]), 
			1 => false, 
			2 => false, 
			3 => false, 
			4 => false, 
			_ => true, 
		};
	}

	public override float Evaluate(float value)
	{
		value = ColorMath3.Clamp01(value);
		switch (functionType)
		{
		case 0:
			return (float)Math.Pow(value, samples[0]);
		case 1:
			// Below the point where samples[1]·x + samples[2] reaches zero, the result is 0. For
			// example, with samples[1] = 2 and samples[2] = -1, the cutoff is x = 0.5.
			if (value >= -samples[2] / samples[1])
			{
				return (float)Math.Pow(samples[1] * value + samples[2], samples[0]);
			}
			return 0f;
		case 2:
			if (value >= -samples[2] / samples[1])
			{
				return (float)Math.Pow((double)samples[1] * (double)value + (double)samples[2], samples[0]) + samples[3];
			}
			return samples[3];
		case 3:
			// samples[4] is the break point: below it the curve is linear with slope samples[3],
			// and from it upward the power curve applies.
			if (value >= samples[4])
			{
				return (float)Math.Pow((double)samples[1] * (double)value + (double)samples[2], samples[0]);
			}
			return samples[3] * value;
		case 4:
			if (value >= samples[4])
			{
				return (float)Math.Pow((double)samples[1] * (double)value + (double)samples[2], samples[0]) + samples[5];
			}
			return samples[3] * value + samples[6];
		default:
			return value;
		}
	}

	protected override void ValidateKind()
	{
		if (tag != ChunkTag.ParametricCurve)
		{
			throw new InvalidFormatException();
		}
	}
}
