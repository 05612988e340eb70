/// <summary>
/// Pushes the boolean true onto the operand stack when executed.
/// </summary>
internal sealed class TruePushOperator : ValidatedArgumentBase
{
	public override void __n89f8defa740ab4e6c546777a(OperandStack stack)
	{
		stack.Push(true);
	}
}
