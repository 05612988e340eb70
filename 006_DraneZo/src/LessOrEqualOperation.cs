/// <summary>
/// Pops the right operand, then the left, as doubles and pushes left &lt;= right.
/// </summary>
internal sealed class LessOrEqualOperation : ValidatedArgumentBase
{
	public override void Execute(OperandStack stack)
	{
		double right = (double)stack.Pop();
		double left = (double)stack.Pop();
		stack.Push(left <= right);
	}
}
