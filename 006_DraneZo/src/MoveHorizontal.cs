/*
 * Operator that moves the current point sideways by one numeric operand and keeps Y: from (10, 20)
 * with 5 it moves to (15, 20).
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class MoveHorizontal : SerializedState2, ISerializable
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580569158);
	}

	private void InitializeOperandTypes()
	{
		dcfl = new Type[1] { typeof(NumericValue3) };
	}

	public override bool Process(ExecutionContext context)
	{
		PointF? pointF = context.GetCurrentScope().__n9a79d474cbc19fa98ee1ecbe();
		if (!pointF.HasValue)
		{
			ProtocolMessage.SendError(context, new BlankStringRule());
		}
		else
		{
			NumericValue3 dnh = context.PeekDnh();
			context.GetCurrentScope().__necadd9279643f3ae1051e6f0().MoveTo(pointF.Value.X + dnh.ToSingle(), pointF.Value.Y);
		}
		// Runs on both branches, so the marker is popped even after the no-current-point error.
		context.TryPopMarker();
		return true;
	}
}
