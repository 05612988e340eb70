/*
 * Formatter step that clears the stack's operand collection and reports false.
 */
using System;

[Serializable]
internal sealed class CloseHandler : MarkerFormatterBase
{
	public override string GetLabel()
	{
		return StringTable5.Lookup(-845028085);
	}

	public override bool Apply(EvalStack stack)
	{
		stack.GetOperands().Reset2();
		return false;
	}
}
