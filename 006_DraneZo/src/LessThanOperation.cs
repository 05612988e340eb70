/// <summary>
/// Pops the right operand, then the left, as doubles and pushes whether left is less than right.
/// </summary>
internal sealed class LessThanOperation : ValidatedArgumentBase
{
    public override void Execute(OperandStack stack)
    {
        double num = (double)stack.Pop();
        double num2 = (double)stack.Pop();
        stack.Push((StackValue)(num2 < num));
    }
}
