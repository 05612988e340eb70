/// <summary>
/// Pushes the current graphics state's fill rule onto the stack as an IntegerValue, and always
/// returns true.
/// </summary>
[global::System.Serializable]
internal sealed class FillRuleOperator : ActionRegistry3
{
	public override string GetName()
	{
		return "SetStrokeOpacityCommand";
	}

	public override bool Execute(EvalStack stack)
	{
		stack.Push(new IntegerValue((int)stack.GetGraphicsState().GetFillRule()));
		return true;
	}
}
