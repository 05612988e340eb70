/// <summary>
/// Holds a start index, a length and a label as plain mutable fields.
/// </summary>
internal sealed class CellRun
{
	internal int StartIndex;

	internal int Length;

	internal string Label;

	public CellRun()
	{
	}
}
