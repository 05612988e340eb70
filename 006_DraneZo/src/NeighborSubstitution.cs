/*
 * Maps id 85 to the previous entry and id 160 to the next entry of a fixed nine-value sequence,
 * clamped at both ends; any other id goes to the base resolver.
 */
using System;

internal sealed class NeighborSubstitution : InternedKey.KeyResolver
{
	private Value2[] sequence;

	public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node)
	{
		if (value.GetId() == 85)
		{
			// The id only picks the direction; the value that gets shifted comes from the context,
			// looked up by this resolver's name code.
			return Shift(context.alaw(GetNameCode()), -1);
		}
		else if (value.GetId() == 160)
		{
			return Shift(context.alaw(GetNameCode()), 1);
		}
		else
		{
			return base.ApplyResult(value, context, node);
		}
	}

	private Value2 Shift(Value2 o, int delta)
	{
		// The sequence is built on the first call and reused afterwards.
		if (sequence == null)
		{
			sequence = new Value2[]
			{
				__n70f245c9ee0ead4012dabf35(StringDecoder2.GetString(1580657396)), __n70f245c9ee0ead4012dabf35(StringDecoder2.GetString(1580657282)), __n70f245c9ee0ead4012dabf35(StringDecoder2.GetString(1580657320)),
				__n70f245c9ee0ead4012dabf35(StringDecoder2.GetString(1580657336)), __n70f245c9ee0ead4012dabf35(StringDecoder2.GetString(1580671978)), __n70f245c9ee0ead4012dabf35(StringDecoder2.GetString(1580660039)),
				__n70f245c9ee0ead4012dabf35(StringDecoder2.GetString(1580660051)), __n70f245c9ee0ead4012dabf35(StringDecoder2.GetString(1580660064)), __n70f245c9ee0ead4012dabf35(StringDecoder2.GetString(1580659983))
			};
		}
		int num1 = o.GetId();
		for (int index = 0; index < sequence.Length; ++index)
		{
			if (num1 == sequence[index].GetId())
			{
				// The step is clamped to the array: index 0 with delta -1 stays 0, and index 8
				// with delta +1 stays 8.
				index = Math.Min(Math.Max(0, index + delta), sequence.Length - 1);
				return sequence[index];
			}
		}
		// A value not in the sequence falls back to the middle entry, index 4.
		return sequence[4];
	}
}
