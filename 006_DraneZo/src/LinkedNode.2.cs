/// <summary>
/// Singly linked node carrying index, line, column, depth, length and name.
/// </summary>
internal sealed class LinkedNode
{
	public int Index;

	public int Line;

	public int Column;

	public int Depth;

	public int Length;

	public string Name;

	public LinkedNode Next;
}
