/// <summary>
/// Pops two values and pushes the top one's SameAs result against the second.
/// </summary>
internal sealed class OperatorEvaluator : ValidatedArgumentBase
{
    public override void __n89f8defa740ab4e6c546777a(OperandStack stack)
    {
        StackValue top = stack.Pop();
        stack.Push((StackValue)top.SameAs(stack.Pop()));
    }
}
