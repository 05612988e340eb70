/// <summary>
/// Replaces the top two doubles with their quotient, the top one being the divisor.
/// </summary>
internal sealed class SpaceNode : ValueValidator2
{
    public override void Accept(OperandStack stack)
    {
        double divisor = (double)stack.Pop();
        double dividend = (double)stack.Pop();
        stack.Push(dividend / divisor);
    }
}
