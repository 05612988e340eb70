/*
 * Operator taking two numeric operands that draws a line from the current point to that point
 * shifted by them.
 */
using System;
using System.Drawing;

[Serializable]
internal sealed class MoveByOffset : ElementSet
{
	private bool initialized;

	public MoveByOffset()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public MoveByOffset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580569502);
	}

	private void InitializeOperandTypes()
	{
		dcfl = new Type[2]
		{
			typeof(NumericValue3),
			typeof(NumericValue3)
		};
	}

	public override bool Process(ExecutionContext context)
	{
		PointF? pointF = context.GetCurrentScope().__n9a79d474cbc19fa98ee1ecbe();
		if (!pointF.HasValue)
		{
			// Without a current point an error is sent, but Process still returns true.
			ProtocolMessage.SendError(context, new BlankStringRule());
		}
		else
		{
			// The first value taken is the Y offset and the second the X offset: from (10, 20),
			// taking 5 then 3 draws to (13, 25).
			NumericValue3 dnh = context.PeekDnh();
			NumericValue3 dnh2 = context.PeekDnh();
			context.GetCurrentScope().__necadd9279643f3ae1051e6f0().LineTo(new PointF(pointF.Value.X + dnh2.ToSingle(), pointF.Value.Y + dnh.ToSingle()));
		}
		return true;
	}
}
