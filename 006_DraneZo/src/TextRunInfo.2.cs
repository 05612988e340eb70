/// <summary>
/// Plain record of a text run: font name and size, a symbol char, start and end indexes, and the
/// text.
/// </summary>
internal sealed class TextRunInfo
{
	public string FontName;

	public int FontSize;

	public char Symbol;

	public int StartIndex;

	public int EndIndex;

	public string Text;
}
