/*
 * Pops a count and then a value, and shifts the value left for a positive count, else right by the
 * negated count; for example, 8 with -2 gives 2.
 */
#nullable disable

internal sealed class ShiftInstruction : ValidatedArgumentBase
{
    public override void __n89f8defa740ab4e6c546777a(OperandStack a)
    {
        int shift = (int)a.Pop();
        int value = (int)a.Pop();
        if (shift > 0)
        {
            a.Push((StackValue)(value << shift));
        }
        else
        {
            a.Push((StackValue)(value >> -shift));
        }
    }
}
