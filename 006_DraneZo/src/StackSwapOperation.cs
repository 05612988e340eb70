/// <summary>
/// Swaps the two topmost operand-stack values by popping both and pushing them back in reverse
/// order.
/// </summary>
internal sealed class StackSwapOperation : ValidatedArgumentBase
{
    public override void Execute(OperandStack stack)
    {
        StackValue top = stack.Pop();
        StackValue next = stack.Pop();
        stack.Push(top);
        stack.Push(next);
    }
}
