/// <summary>
/// Token record with text, offset, delimiter char, line, column and source string.
/// </summary>
internal sealed class TokenInfo
{
    public string Text;
    public int Offset;
    public char Delimiter;
    public int Line;
    public int Column;
    public string Source;
}
