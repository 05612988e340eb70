/*
 * Moves the current path point by a relative offset taken from the two numeric operands.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class MoveOperation : SerializedState2, ISerializable
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580224940);
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new Type[2] { typeof(NumericValue3), typeof(NumericValue3) };
	}

	public override bool Process(ExecutionContext eventArgs)
	{
		PointF? currentPoint = eventArgs.GetCurrentScope().GetCurrentPoint();
		bool hasValue = currentPoint.HasValue;
		// Without a current point there is nothing to offset from, so an error is reported and no
		// move is made.
		if (!hasValue)
		{
			ProtocolMessage.SendError(eventArgs, new BlankStringRule());
		}
		else
		{
			// dy is read before dx, so dy is the later operand. For example, with point (10,20),
			// dx 3 and dy 4, the move goes to (13,24).
			NumericValue3 dy = eventArgs.PeekDnh();
			NumericValue3 dx = eventArgs.PeekDnh();
			PathBuilder15 path = eventArgs.GetCurrentScope().GetPath();
			float x = currentPoint.Value.X + dx.ToSingle();
			path.MoveTo(x, currentPoint.Value.Y + dy.ToSingle());
		}
		// The marker is removed on both branches, error or not.
		eventArgs.TryPopMarker();
		return true;
	}
}
