/// <summary>
/// Pops the divisor, then the dividend, and pushes their quotient; with 2 on top of 8, it pushes 4.
/// </summary>
internal sealed class DivideOperator : ValueValidator2
{
    public override void Accept(OperandStack stack)
    {
        double num = (double)stack.Pop();
        double num2 = (double)stack.Pop();
        stack.Push((VariantValue)(num2 / num));
    }
}
