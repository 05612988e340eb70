/// <summary>
/// Token text with its start, delimiter, line, column and source.
/// </summary>
internal sealed class TokenInfo2 {
    public string Text;
    public int Start;
    public char Delimiter;
    public int Line;
    public int Column;
    public string Source;
}
