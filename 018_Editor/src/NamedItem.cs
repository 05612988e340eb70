/// <summary>
/// A sealed rule built from a context and a name, whose ToString returns GetName().
/// </summary>
internal sealed class NamedItem : ElementRuleBase
{
    public NamedItem(DocumentContext context, string name)
        : base(context, name)
    {
    }

    public override string ToString()
    {
        return this.GetName();
    }
}
