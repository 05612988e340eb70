/// <summary>
/// Base token that keeps a name and its source span.
/// </summary>
internal abstract class NamedDeclarationBase : Token
{
    private readonly TextSpan span;
    private readonly string name;

    protected NamedDeclarationBase(TextSpan span, string name)
    {
        this.span = span;
        this.name = name;
    }

    public TextSpan GetParent()
    {
        return span;
    }

    public string GetName()
    {
        return name;
    }
}
