/// <summary>
/// Token record holding text, line, quote char, start and end positions, and source.
/// </summary>
internal sealed class TokenInfo2 {
    public string Text;
    public int Line;
    public char Quote;
    public int Start;
    public int End;
    public string Source;
}
