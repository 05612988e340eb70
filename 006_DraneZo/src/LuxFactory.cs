/// <summary>
/// Builds Extension tokens that carry a label or identifier kind inside a private payload type, and
/// reads that kind back. Because ExtensionHolder is private, only tokens made by CreateLabel or
/// CreateIdentifier carry it, so GetAttributeKind reports Unknown for every other token.
/// </summary>
internal static class LuxFactory
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal static Token4 CreateLabel(string text, int start, int length,
        int line, int column)
    {
        // The text becomes the payload value and the TokenKind travels beside it; the token itself
        // is always tagged Extension with no quoting.
        var payload = new ExtensionHolder(TokenKind.Label, text);

        return new Token4(TokenKind4.Extension, payload, start, length,
            line, column, QuoteKind.None);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal static Token4 CreateIdentifier(string text, int start, int length,
        int line, int column)
    {
        var payload = new ExtensionHolder(TokenKind.Identifier, text);

        return new Token4(TokenKind4.Extension, payload, start, length,
            line, column, QuoteKind.None);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static TokenKind GetAttributeKind(this Token4 token)
    {
        var payload = token.Value as ExtensionHolder;
        // A token of another kind, or an Extension token whose payload is some other type, yields
        // Unknown.
        if (token.Kind != TokenKind4.Extension || payload == null)
            return TokenKind.Unknown;

        return payload.GetKind();
    }

    private sealed class ExtensionHolder : Token4.Payload
    {
        private TokenKind kind;

        public ExtensionHolder(TokenKind kind, object value) : base(value)
        {
            SetKind(kind);
        }

        public TokenKind GetKind()
        {
            return kind;
        }

        private void SetKind(TokenKind value)
        {
            kind = value;
        }
    }
}
