/// <summary>
/// A key, a value and an integer position, held in public fields.
/// </summary>
internal sealed class TableSlot
{
	public object Key;

	public object Value;

	public int Position;
}
