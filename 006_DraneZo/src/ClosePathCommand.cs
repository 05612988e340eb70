/*
 * Executes the close-path operator by calling a single member of the stack's state, then reports
 * success.
 */
using System;
using DraneZo.Operators;

[Serializable]
internal sealed class ClosePathCommand : ActionRegistry3
{
	public override string OperationName()
	{
		return StringTable5.Lookup(-845025775);
	}

	public override bool Execute(EvalStack stack)
	{
		stack.__n9ceaa4ac80af10b144b7e2f3().__ndecf41e88e42365aedaaa364();
		return true;
	}
}
