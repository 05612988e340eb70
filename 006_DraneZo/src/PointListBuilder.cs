/*
 * Collects floats one at a time, then pairs them into SvgPoints on GetValue, taking even indices
 * as x and the following odd ones as y.
 */
using System;
using System.Collections.Generic;

internal sealed class PointListBuilder : ValueHolder25<List<SvgPoint>>
{
	private readonly List<float> values = new List<float>();

	public PointListBuilder(DocumentSession2 session)
		: base(session)
	{
	}

	public void AddValue(float value)
	{
		values.Add(value);
	}

	public void ScaleLast(long exponent)
	{
		// Scales only the latest value by ten to the exponent, so 1.5 with exponent 2 becomes 150;
		// an empty list throws.
		values[values.Count - 1] *= (float)Math.Pow(10.0, exponent);
	}

	public override List<SvgPoint> GetValue()
	{
		List<SvgPoint> list = new List<SvgPoint>();
		// Stepping by two up to Count - 1 drops an unpaired trailing value.
		for (int i = 0; i < values.Count - 1; i += 2)
		{
			list.Add(new SvgPoint(values[i], values[i + 1]));
		}
		return list;
	}
}
