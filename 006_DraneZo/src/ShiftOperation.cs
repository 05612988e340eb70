/*
 * A "Shl" operation that takes two integer operands and pushes the value shifted by a signed
 * amount.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ShiftOperation : ProcessorSet
{
	private bool initialized = false;

	public ShiftOperation()
	{
		bool flag = !initialized;
		if (flag)
		{
			InitializeArgumentTypes();
			initialized = true;
		}
	}

	public ShiftOperation(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return "Shl";
	}

	private void InitializeArgumentTypes()
	{
		allowedTypes = new Type[2]
		{
			typeof(IntegerValue6),
			typeof(IntegerValue6)
		};
	}

	public override bool Process(ExecutionContext context)
	{
		// The first value read is the shift count and the second is the value being shifted.
		int shift = context.PeekSsp().GetIntValue();
		int value = context.PeekSsp().GetIntValue();
		// A negative count shifts right by its magnitude. For example, 8 with −2 gives 2, and 8
		// with 3 gives 64. C# uses only the low 5 bits of an int shift count, and
		// Math.Abs(int.MinValue) throws OverflowException.
		bool flag = shift < 0;
		if (flag)
		{
			context.Push(value >> Math.Abs(shift));
		}
		else
		{
			context.Push(value << shift);
		}
		return true;
	}
}
