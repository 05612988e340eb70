/*
 * Implements an inequality rule over an evaluation stack. Apply pops two DocumentItems and pushes
 * true when they differ, and the runtime types of both operands decide how they are compared.
 * Apply returns true on every path. The constructor records the two expected operand types through
 * the initialized flag.
 */
using System;

[Serializable]
internal sealed class ComparisonRule : ItemCatalog2
{
	public ComparisonRule()
	{
		if (!this.initialized)
		{
			this.SetInnerTypes();
			this.initialized = true;
		}
	}

	public override string GetRuleName()
	{
		return StringTable5.Lookup(-844686838);
	}

	private void SetInnerTypes()
	{
		this.coxn = new Type[]
		{
			typeof(DocumentItem),
			typeof(DocumentItem)
		};
	}

	public override bool Apply(EvalStack stack)
	{
		// Top is popped first, so it is the right-hand operand in every comparison below.
		DocumentItem top = stack.__na363f19c2920322cc5935102();
		DocumentItem next = stack.__na363f19c2920322cc5935102();
		if (top is ActionTypeBase)
		{
			if (next is ActionTypeBase)
			{
				if (next is IntegerValue || next is ComparableFlagB)
				{
					if (top is DoubleValue)
					{
						stack.Push(((ActionTypeBase)next).__n45e1e132ab7d4f0057d922af() != ((ActionTypeBase)top).__n45e1e132ab7d4f0057d922af());
						return true;
					}
				}
				if (next is IntegerValue || next is ComparableFlagB)
				{
					if (top is ComparableFlagB)
					{
						stack.Push(((ActionTypeBase)next).AsInt64() != ((ActionTypeBase)top).AsInt64());
						return true;
					}
				}
				// Other ActionTypeBase pairs, such as two IntegerValues, fall back to CompareTo,
				// and any nonzero result counts as unequal.
				stack.Push(((ActionTypeBase)next).CompareTo(top) != 0);
				return true;
			}
		}
		stack.Push(!next.Equals(top));
		return true;
	}

	private bool initialized;
}
