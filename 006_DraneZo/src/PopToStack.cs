/// <summary>
/// Pops the top operand, converts it to int and then to StackValue, and pushes the result back.
/// </summary>
internal sealed class PopToStack : ValidatedArgumentBase
{
    public override void Execute(OperandStack stack)
    {
        stack.Push((StackValue)(int)stack.Pop());
    }
}
