/*
 * Carries out a stack operation that reads a shift and then a count from the execution context and
 * passes both to Roll. A zero count does nothing. A negative count, or a shift larger in magnitude
 * than the count, sends one error. A count larger than the stack depth sends another. Process
 * returns true in every case, even after an error.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class DivisionRule : LazyTypeBase
{
	private bool initialized = false;

	public DivisionRule()
	{
		if (!this.initialized)
		{
			this.InitializeAllowedTypes();
			this.initialized = true;
		}
	}

	public DivisionRule(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580572105);
	}

	private void InitializeAllowedTypes()
	{
		// Two integer operands, one for the shift and one for the count.
		this.allowedTypes = new Type[]
		{
			typeof(IntegerValue6),
			typeof(IntegerValue6)
		};
	}

	public override bool Process(ExecutionContext context)
	{
		IntegerValue6 shift = context.PeekSsp();
		IntegerValue6 count = context.PeekSsp();
		if (count.GetIntValue() == 0)
		{
			return true;
		}
		// Example: count 3 with shift -4 fails because 4 > 3, while shift 3 with count 3 passes on
		// to the depth check.
		if (count.GetIntValue() < 0 || Math.Abs(shift.GetIntValue()) > count.GetIntValue())
		{
			ProtocolMessage.SendError(context, new LabelProvider12());
		}
		else if (count.GetIntValue() > context.GetCount())
		{
			ProtocolMessage.SendError(context, new DefaultTitleProvider());
		}
		else
		{
			context.Roll(count.GetIntValue(), shift.GetIntValue());
		}
		return true;
	}
}
