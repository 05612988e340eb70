/*
 * Holds the fixed shape of a function object: how many inputs and outputs it takes and the min/max
 * bounds for each of them. The constructor checks these once, the getters expose them read-only,
 * and the attribute writer emits the subclass-supplied value, domain and range before the base
 * attributes.
 */
using System;

internal abstract class FunctionBase : FunctionObject
{
	private readonly int inputCount;

	private readonly int outputCount;

	private readonly float[] domain;

	private readonly float[] range;

	internal FunctionBase(DocumentContext5 context, int inputCount, int outputCount, float[] domain, float[] range)
		: base(context)
	{
		this.inputCount = inputCount;
		this.outputCount = outputCount;
		// The count fields are assigned before validation because ValidateRanges gets its count
		// through GetInputCount and GetOutputCount.
		ValidateRanges(domain, GetInputCount());
		this.domain = domain;
		ValidateRanges(range, GetOutputCount());
		this.range = range;
	}

	/// <summary>
	/// Bounds are flat min/max pairs. With count 2, {0, 1, -1, 1} passes, {0, 1, 0} fails the
	/// length test, and {1, 0, 0, 1} fails the ordering test. Only the first count pairs are
	/// checked for order.
	/// </summary>
	private static void ValidateRanges(float[] bounds, int count)
	{
		if (bounds.Length % count != 0 || bounds.Length < count * 2)
		{
			throw new ArgumentException(StringTable5.Lookup(-845086873));
		}
		for (int i = 0; i < count; i++)
		{
			if (bounds[i * 2] > bounds[i * 2 + 1])
			{
				throw new ArgumentException(StringTable5.Lookup(-845086970));
			}
		}
	}

	internal override void __nd8dcb6e2fef8d83e92e32add(AttributeWriter writer)
	{
		writer.fjjo(StringTable5.Lookup(-845086937), __n42eedf40d67b2168d7015fc7());
		writer.fjjo(StringTable5.Lookup(-845086925), domain);
		writer.fjjo(StringTable5.Lookup(-845086779), range);
		base.__nd8dcb6e2fef8d83e92e32add(writer);
	}

	internal float[] GetDomain()
	{
		return domain;
	}

	internal float[] GetRange()
	{
		return range;
	}

	internal int GetInputCount()
	{
		return inputCount;
	}

	internal int GetOutputCount()
	{
		return outputCount;
	}

	protected abstract int __n42eedf40d67b2168d7015fc7();
}
