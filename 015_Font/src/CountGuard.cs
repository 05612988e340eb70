/// <summary>
/// Answers whether the operand stack holds enough values for an operator by comparing its Depth
/// with a required count, without popping anything.
/// </summary>
internal sealed class CountGuard
{
    private OperandStack operandStack;

    public CountGuard(OperandStack stack)
    {
        operandStack = stack;
    }

    public bool HasAny()
    {
        return this.operandStack.Depth() > 0;
    }

    public bool HasAtLeastTwo()
    {
        return this.HasAtLeast(2);
    }

    // check if stack has enough number of operands
    public bool HasAtLeast(int requaredNumber)
    {
        return this.operandStack.Depth() >= requaredNumber;
    }
}
