/// <summary>
/// Passes the context ele's label, its point and a Relative-mode flag to the state's bcru.
/// </summary>
internal sealed class ElementPropertyApplier : GuardedOperation
{
    protected override void Execute()
    {
        ele element = GetContext() as ele;
        GetState().bcru(element.GetLabel(), element.GetPoint(), element.GetMode() == Primitive.fmv.Relative);
    }
}
