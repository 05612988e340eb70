/// <summary>
/// A named CSS value that reports the identifier token kind as its parent kind and prints as its
/// bare name.
/// </summary>
sealed class IdentifierValue : NamedDeclarationBase
{
    public override CssTokenKind GetParent() => CssTokenKind.IdentToken;

    public override string ToString() => GetName();

    public IdentifierValue(TextSpan span, string name) : base(span, name)
    {
    }
}
