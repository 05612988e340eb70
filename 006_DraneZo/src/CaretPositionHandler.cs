/*
 * Handles a relative move from the current point by moving the path to the same X, with Y offset
 * by the numeric value on top of the context. If there is no current point, an error is sent and
 * nothing moves.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class CaretPositionHandler : SerializedState2, ISerializable
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580569572);
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new Type[1] { typeof(NumericValue3) };
	}

	public override bool Process(ExecutionContext next)
	{
		System.Drawing.PointF? value = next.GetCurrentScope().GetCurrentPoint();
		if (value == null)
		{
			ProtocolMessage.SendError(next, new BlankStringRule());
		}
		else
		{
			NumericValue3 property = next.PeekDnh();
			next.GetCurrentScope().GetPath().MoveTo(value.Value.X, value.Value.Y + property.ToSingle());
		}
		// The marker pop runs on both branches, including after an error.
		next.TryPopMarker();
		return true;
	}
}
