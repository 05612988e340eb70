/// <summary>
/// Wraps one RequestContext, set at construction and returned unchanged by GetContext, as a node;
/// Accept passes this holder itself to the given appender's Append.
/// </summary>
internal sealed class ContextHolder : NodeBase
{
    private RequestContext context;

    internal ContextHolder(RequestContext context)
    {
        this.context = context;
    }

    internal RequestContext GetContext()
    {
        return context;
    }

    public override void Accept(IItemAppender appender)
    {
        appender.Append(this);
    }
}
