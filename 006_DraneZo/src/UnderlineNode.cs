/// <summary>
/// Replaces the double on top of the operand stack with its negation.
/// </summary>
internal sealed class UnderlineNode : ValueValidator2
{
    public override void Accept(OperandStack stack)
    {
        stack.Push(-(double)stack.Pop());
    }
}
