/// <summary>
/// Mutable cursor over a text: position, current char, line, column and last token.
/// </summary>
internal sealed class LexerState
{
    public string Text;

    public int Position;

    public char Current;

    public int Line;

    public int Column;

    public string Token;
}
