/*
 * Pushes the current point's X and then Y as doubles onto the evaluation stack, or reports an
 * error when no point is set; either way Execute returns true.
 */
using System;
using System.Drawing;
#pragma warning disable CS1574,CS1584
[Serializable]
internal sealed class PointFConverter : ActionRegistry
{
	public override string GetTagName()
	{
		return StringTable5.Lookup(-845032551);
	}

	public override bool Execute(EvalStack A_1)
	{
		PointF? point = A_1.GetState().GetCurrentPoint();
		if (point.HasValue)
		{
			A_1.Push((double)point.Value.X);
			A_1.Push((double)point.Value.Y);
		}
		else
		{
			DocumentItem.ReportError(A_1, new PlaceholderOperator());
		}
		return true;
	}
}
