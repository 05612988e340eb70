/// <summary>
/// Does nothing when executed; GetOperator returns a new EX operator with the given operand count,
/// bound to this factory.
/// </summary>
internal sealed class OperatorFactory : OperatorBase
{
	protected override void ExecuteCore(PageRenderer2 B)
	{
	}

	public override DraneZo.Operator GetOperator(int numOperands)
	{
		return new DraneZo.Operators.EX(numOperands, this);
	}
}
