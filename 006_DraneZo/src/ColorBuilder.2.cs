/*
 * Collects at most four floats one at a time, can scale the most recent one by a power of ten, and
 * builds an AnimatedRect from them, rejecting a negative third or fourth value.
 */
using System;
using System.Collections.Generic;

internal sealed class ColorBuilder : Builder<AnimatedRect>
{
	private readonly List<float> values = new List<float>();

	public ColorBuilder(CreationContext context)
		: base(context)
	{
	}

	public void AddValue(float value)
	{
		if (values.Count == 4)
		{
			ErrorHelper.ThrowErrorCode12();
		}
		values.Add(value);
	}

	public void ApplyExponent(long exponent)
	{
		// Scales only the most recently added value. For example, 1.5 with exponent 2 becomes 150.
		values[values.Count - 1] *= (float)Math.Pow(10.0, exponent);
	}

	public override AnimatedRect Build()
	{
		if (values[2] < 0f || values[3] < 0f)
		{
			ErrorHelper.ThrowErrorCode12();
		}
		return new AnimatedRect(values[0], values[1], values[2], values[3]);
	}
}
