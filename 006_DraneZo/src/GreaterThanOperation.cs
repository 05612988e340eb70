/*
 * Compares the two top operands and pushes whether the left is greater. Numeric pairs and text
 * pairs are supported. Any other pair sends an error through ProtocolMessage.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class GreaterThanOperation : ProcessorSet
{
	private bool initialized = false;

	public GreaterThanOperation()
	{
		if (!initialized)
		{
			InitAllowedTypes();
			initialized = true;
		}
	}

	public GreaterThanOperation(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580317667);
	}

	private void InitAllowedTypes()
	{
		allowedTypes = new Type[] { typeof(ProtocolMessage), typeof(ProtocolMessage) };
	}

	public override bool Process(ExecutionContext context)
	{
		if (context.CheckOperandTypes(typeof(NumericValue3), typeof(NumericValue3)))
		{
			// The first call yields the right operand and the second yields the one beneath it,
			// the left. The result is therefore left > right.
			NumericValue3 right = context.PeekDnh();
			NumericValue3 left = context.PeekDnh();
			// An integer or long on the left against a NumericValue5 compares as single-precision.
			// Against a long it compares as Int64, so 3 and 2L push true. Every other numeric pair
			// uses CompareTo.
			if ((left is IntegerValue6 || left is LongValue) && right is NumericValue5)
			{
				context.Push(left.ToSingle() > right.ToSingle());
			}
			else if ((left is IntegerValue6 || left is LongValue) && right is LongValue)
			{
				context.Push(left.ToInt64() > right.ToInt64());
			}
			else
			{
				context.Push(left.CompareTo(right) > 0);
			}
		}
		else if (context.CheckOperandTypes(typeof(TextSegment2), typeof(TextSegment2)))
		{
			TextSegment2 right = context.PeekAbei();
			TextSegment2 left = context.PeekAbei();
			context.Push(left.CompareTo(right) > 0);
		}
		else
		{
			// The method still returns true after sending the error.
			ProtocolMessage.SendError(context, new NameOnlyHandler());
		}
		return true;
	}
}
