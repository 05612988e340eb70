/// <summary>
/// Pops one value off the operand stack and discards it.
/// </summary>
internal sealed class PopInstruction : ValueValidator2
{
    public override void Accept(OperandStack stack)
    {
        stack.Pop();
    }
}
