/*
 * Appends a cubic curve to the current path, with all three points given as offsets from the
 * current point. The allowed-type list asks for six numeric operands, and the parameterless
 * constructor sets it. Nothing is drawn when there is no current point.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class QuadPathOperation : ElementSet
{
	private bool initialized;

	public QuadPathOperation()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	public QuadPathOperation(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581228152);
	}

	private void InitializeAllowedTypes()
	{
		base.allowedTypes = new Type[6]
		{
			typeof(NumericValue3),
			typeof(NumericValue3),
			typeof(NumericValue3),
			typeof(NumericValue3),
			typeof(NumericValue3),
			typeof(NumericValue3)
		};
	}

	public override bool Process(ExecutionContext eventArgs)
	{
		PointF? currentPoint = eventArgs.GetCurrentScope().GetCurrentPoint();
		bool hasValue = currentPoint.HasValue;
		// An error is reported and no curve is added when the path has no current point.
		if (!hasValue)
		{
			ProtocolMessage.SendError(eventArgs, new BlankStringRule());
		}
		else
		{
			// Every control point is offset by the same current point, not chained from the
			// previous one.
			float num = currentPoint.Value.Y;
			float num2 = currentPoint.Value.X;
			// Values are taken in reverse operand order, y3 first. For example, with current point
			// (10,20) and operands 1 2 3 4 5 6, the curve gets (11,22), (13,24) and (15,26).
			float y3 = eventArgs.PeekDnh().ToSingle() + num;
			float x3 = eventArgs.PeekDnh().ToSingle() + num2;
			float y2 = eventArgs.PeekDnh().ToSingle() + num;
			float x2 = eventArgs.PeekDnh().ToSingle() + num2;
			float y1 = eventArgs.PeekDnh().ToSingle() + num;
			float x1 = eventArgs.PeekDnh().ToSingle() + num2;
			eventArgs.GetCurrentScope().GetPath().CurveTo(x1, y1, x2, y2, x3, y3);
		}
		return true;
	}
}
