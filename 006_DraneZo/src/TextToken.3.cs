/// <summary>
/// Token holding its text, kind, delimiter char, line and column, and a value string.
/// </summary>
internal sealed class TextToken
{
    public string Text;
    public int Kind;
    public char Delimiter;
    public int Line;
    public int Column;
    public string Value;
}
