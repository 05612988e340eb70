/// <summary>
/// Holds tokenizer state: text, position, delimiter, start and end, and a label.
/// </summary>
internal sealed class TokenState
{
    public string Text;
    public int Index;
    public char Delimiter;
    public int Start;
    public int End;
    public string Label;
}
