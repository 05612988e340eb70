/// <summary>
/// Pops shift then value; positive counts shift left, others shift right by their magnitude, so
/// value 8 with shift -2 gives 2.
/// </summary>
sealed class SectionNode : ValueValidator2
{
    public override void Accept(OperandStack stack)
    {
        int shift = (int)stack.Pop();
        int value = (int)stack.Pop();
        if (shift > 0)
        {
            stack.Push((VariantValue)(value << shift));
        }
        else
        {
            stack.Push((VariantValue)(value >> -shift));
        }
    }
}
