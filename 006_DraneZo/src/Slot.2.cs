/// <summary>
/// Mutable key and value cell with an integer count beside them.
/// </summary>
internal sealed class Slot
{
	public object Key;

	public object Value;

	public int Count;
}
