/// <summary>
/// Accepts an operand stack.
/// </summary>
internal interface IVisitor5
{
    void Accept(OperandStack stack);
}
