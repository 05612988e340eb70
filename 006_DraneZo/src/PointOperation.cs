/*
 * A "ReplaceLine" operation that takes two NumericValue3 operands. It extends the current scope's
 * path with a straight line to the point they give.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class PointOperation : ElementSet
{
	private bool initialized = false;

	public PointOperation()
	{
		bool flag = !initialized;
		if (flag)
		{
			InitializeArgumentTypes();
			initialized = true;
		}
	}

	public PointOperation(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return "ReplaceLine";
	}

	private void InitializeArgumentTypes()
	{
		allowedTypes = new Type[2]
		{
			typeof(NumericValue3),
			typeof(NumericValue3)
		};
	}

	public override bool Process(ExecutionContext context)
	{
		// A line needs a start, so without a current point an error is sent and no path is
		// changed. The first PeekDnh result is used as y and the second as x. Process returns true
		// in both cases.
		PointF? current = context.GetCurrentScope().GetCurrentPoint();
		bool hasValue = current.HasValue;
		if (hasValue)
		{
			NumericValue3 y = context.PeekDnh();
			NumericValue3 x = context.PeekDnh();
			context.GetCurrentScope().GetPath().LineTo(new PointF(x.ToSingle(), y.ToSingle()));
		}
		else
		{
			ProtocolMessage.SendError(context, new BlankStringRule());
		}
		return true;
	}
}
