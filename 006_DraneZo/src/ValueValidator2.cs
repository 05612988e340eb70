/*
 * A base for visitors that check argument arrays against expected kinds and widen integer or real
 * values to double.
 */
using System;

internal abstract class ValueValidator2 : IVisitor5
{
	public static readonly object SyncRoot;

	public abstract void Accept(OperandStack stack);

	protected void ValidateArrays(VariantValue[] values, int count, VariantKind[] kinds)
	{
		if (values == null || values.Length != count)
		{
			throw new ArgumentException(StringTable5.Lookup(-844119046));
		}

		// A null or empty kinds array skips the type checks; otherwise the array needs at least
		// count entries.
		if (kinds != null && kinds.Length != 0)
		{
			for (int index = 0; index < count; ++index)
			{
				if (values[index].Kind() != kinds[index])
				{
					throw new ArgumentException(StringTable5.Lookup(-844119124));
				}
			}
		}
	}

	protected double ToDouble(VariantValue value)
	{
		if (value.Kind() == VariantKind.Integer)
		{
			return (int)value;
		}

		if (value.Kind() == VariantKind.Real)
		{
			return (double)value;
		}

		throw new ArgumentException(StringTable5.Lookup(-844116921));
	}
}
