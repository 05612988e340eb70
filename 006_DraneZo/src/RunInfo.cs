/// <summary>
/// Linked list node for a text run, holding its span, row, column, width and text.
/// </summary>
internal sealed class RunInfo
{
	public int Start;
	public int End;
	public int Row;
	public int Column;
	public int Width;
	public string Text;
	public RunInfo Next;
}
