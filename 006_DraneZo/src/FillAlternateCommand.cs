using System;
using System.Drawing.Drawing2D;
using DraneZo.Operators;

[Serializable]
internal sealed class FillAlternateCommand : ThrowingNode
{
	public override string OperationName()
	{
		return StringTable5.Lookup(-845027010);
	}

	public override bool Execute(EvalStack stack)
	{
		// Uses the alternate (even-odd) rule to fill the current path. It then draws the path,
		// starts a new empty path and releases the stack marker, in that order.
		stack.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPath().bjxv(FillMode.Alternate);
		stack.__n9ceaa4ac80af10b144b7e2f3().DrawPath(stack);
		stack.__n9ceaa4ac80af10b144b7e2f3().CreatePath();
		stack.ReleaseMarker();
		return true;
	}
}
