/*
 * Action whose title comes from StringTable5; running it pops one node off the evaluation stack
 * and returns true.
 */
using System;

[Serializable]
internal sealed class StepAction : ActionRegistry3
{
	public override string GetTitle()
	{
		return StringTable5.Lookup(-845028884);
	}

	public override bool Execute(EvalStack stack)
	{
		stack.PopNode();
		return true;
	}
}
