internal sealed class DuplicateTopOperation : ValidatedArgumentBase
{
	// Doc: Executes dup operator.
	// Param: opStack: Operator stack.
	public override void __n89f8defa740ab4e6c546777a(OperandStack opStack)
	{
		StackValue item = opStack.Pop();
		opStack.Push(item);
		opStack.Push(item);
	}
}
