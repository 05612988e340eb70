/// <summary>
/// Pops two doubles and pushes whether the earlier-pushed one is at least the later one.
/// </summary>
internal sealed class GreaterOrEqualOperator : ValidatedArgumentBase
{
    public override void __n89f8defa740ab4e6c546777a(OperandStack stack)
    {
        double d1 = (double)stack.Pop();
        double d2 = (double)stack.Pop();
        stack.Push((StackValue)(d2 >= d1));
    }
}
