/// <summary>
/// Plain mutable holder for a name, a label, a separator char and three ints; nothing ties Length
/// to End minus Start.
/// </summary>
internal sealed class TextRunInfo
{
	public string Name;

	public int Length;

	public char Separator;

	public int Start;

	public int End;

	public string Label;
}
