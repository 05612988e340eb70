/// <summary>
/// Holds a token array, an eeo context and an int position.
/// </summary>
sealed class TokenState
{
    public GlyphInfo2[] Tokens;
    public eeo Context;
    public int Position;
}
