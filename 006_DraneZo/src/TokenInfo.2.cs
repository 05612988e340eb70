/// <summary>
/// Keeps a token's text, offset, line, column, delimiter and source name together.
/// </summary>
internal sealed class TokenInfo
{
    public string Text;

    public int Position;

    public char Delimiter;

    public int Line;

    public int Column;

    public string Source;
}
