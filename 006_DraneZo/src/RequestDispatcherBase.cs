/// <summary>
/// Dispatch ignores its context argument and only constructs an ActionContext for this instance.
/// </summary>
internal abstract class RequestDispatcherBase : ContentBase2
{
    public override void Dispatch(RenderContext context)
    {
        new ActionContext(this);
    }
}
