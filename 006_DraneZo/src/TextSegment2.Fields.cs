internal sealed partial class TextSegment2
{
	public string Text;

	public int Offset;

	/// <summary>
	/// As a char field, Separator holds the null character until it is assigned.
	/// </summary>
	public char Separator;

	public int Start;

	public int End;

	public string Label;
}
