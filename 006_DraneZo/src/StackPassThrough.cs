/// <summary>
/// Replaces the top operand with its value converted through double.
/// </summary>
internal sealed class StackPassThrough : ValueValidator2
{
    public override void Accept(OperandStack a)
    {
        a.Push((VariantValue)(double)a.Pop());
    }
}
