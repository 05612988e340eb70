/// <summary>
/// Pops right, then left operand as doubles and pushes their sum.
/// </summary>
internal sealed class AddOperator : ValidatedArgumentBase
{
    public override void Execute(OperandStack stack)
    {
        var right = (double)stack.Pop();
        var left = (double)stack.Pop();
        stack.Push((StackValue)(left + right));
    }
}
