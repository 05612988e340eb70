/// <summary>
/// Wraps a TransformFilter and, when run, pushes it onto the operand stack after casting it to
/// StackValue.
/// </summary>
internal sealed class TargetReference : ValidatedArgumentBase
{
    private readonly TransformFilter filter;

    public TargetReference(TransformFilter filter)
    {
        this.filter = filter;
    }

    public override void __n89f8defa740ab4e6c546777a(OperandStack stack)
    {
        stack.Push((StackValue)((ValidatedArgumentBase)filter));
    }
}
