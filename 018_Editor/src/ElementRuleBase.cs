/// <summary>
/// Abstract rule base that stores a document context and a name. Subclasses report their node kind
/// through GetKind.
/// </summary>
internal abstract class ElementRuleBase : ElementBaseType, IDisplayable
{
    private readonly DocumentContext context;
    private readonly string name;

    public abstract ElementNode GetKind();

    protected ElementRuleBase(DocumentContext context, string name)
    {
        this.context = context;
        this.name = name;
    }
}
