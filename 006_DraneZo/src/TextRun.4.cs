/// <summary>
/// Mutable text segment with font name and size, a separator char, and start and end indices.
/// </summary>
internal sealed class TextRun
{
    public string Text;

    public int FontSize;

    public char Separator;

    public int StartIndex;

    public int EndIndex;

    public string FontName;
}
