/// <summary>
/// Pairs an ElementList2 context with ElementList7 options in readonly fields. Outside code builds
/// it through Create, which starts the base in ContextMode.Enabled, and the getters return the
/// stored references.
/// </summary>
internal sealed class ContextPair : ModeAwareNode
{
    private readonly ElementList2 context;
    private readonly ElementList7 options;

    private ContextPair(ElementList2 context, ElementList7 options)
        : base(ContextMode.Enabled)
    {
        this.context = context;
        this.options = options;
    }

    public static ContextPair Create(ElementList2 context, ElementList7 options)
    {
        return new ContextPair(context, options);
    }

    internal ElementList7 GetOptions()
    {
        return this.options;
    }

    internal ElementList2 GetContext()
    {
        return this.context;
    }
}
