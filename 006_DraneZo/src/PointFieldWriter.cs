/*
 * Process reads an optional point from the current scope; when it is absent an error goes through
 * ProtocolMessage, otherwise X and then Y are appended as doubles. It returns true either way.
 */
using System;
using System.Drawing;

[Serializable]
internal sealed class PointFieldWriter : ElementSet
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580234768);
	}

	public override bool Process(ExecutionContext context)
	{
		PointF? point = context.GetCurrentScope().__n9a79d474cbc19fa98ee1ecbe();
		bool missing = !point.HasValue;
		if (missing)
		{
			ProtocolMessage.SendError(context, new BlankStringRule());
		}
		else
		{
			context.Append((double)point.Value.X);
			context.Append((double)point.Value.Y);
		}

		return true;
	}
}
