/// <summary>
/// Evaluates to true only when the context's buffer is not empty.
/// </summary>
internal sealed class ActiveItemFilter : BoolExpression<ScopeContext2>
{
	public override bool Evaluate222(ScopeContext2 context)
	{
		return !context.GetBuffer().IsEmpty();
	}
}
