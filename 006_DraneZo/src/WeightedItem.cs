/// <summary>
/// Pairs a ScriptSession with a count; Flags and Weight start at zero.
/// </summary>
internal sealed class WeightedItem
{
	public ScriptSession Item;

	public int Count;

	public uint Flags;

	public double Weight;

	public WeightedItem(ScriptSession item, int count)
	{
		Item = item;
		Count = count;
	}
}
