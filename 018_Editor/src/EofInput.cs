/// <summary>
/// End-of-input token with no span; ToString returns "unknown".
/// </summary>
internal struct EofInput : Token
{
    public TextSpan Span => null;

    public CssTokenKind Kind => CssTokenKind.EofToken;

    public override string ToString()
    {
        return "unknown";
    }
}
