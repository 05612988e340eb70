/// <summary>
/// Accepts a context that holds an element whose handle owner's state kind is Token01, and detaches
/// that element.
/// </summary>
internal sealed class StateMatcher : ElementHandler2
{
    public override bool Accept(StreamContext context)
    {
        return context.GetContext().HasElement() &&
               context.GetHandle().GetOwner().GetState().GetKind() == Config2.Tokens.Token01;
    }

    public override void Process(StreamContext context)
    {
        context.GetContext().GetElement().Detach();
    }
}
