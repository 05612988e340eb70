/// <summary>
/// A named function token whose parent kind is FunctionToken; it prints as its name followed by an
/// opening parenthesis.
/// </summary>
internal sealed class TokenFunction : NamedDeclarationBase
{
    public TokenFunction(TextSpan span, string name)
        : base(span, name)
    {
    }

    public override CssTokenKind GetParent()
    {
        return CssTokenKind.FunctionToken;
    }

    public override string ToString()
    {
        return GetName() + "(";
    }
}
