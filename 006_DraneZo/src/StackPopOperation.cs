internal sealed class StackPopOperation : bkc
{
    public override void Execute(ql stack)
    {
        // The popped value is discarded.
        stack.Pop();
    }
}
