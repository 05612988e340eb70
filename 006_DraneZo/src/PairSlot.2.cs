/// <summary>
/// Mutable pair of untyped Left and Right objects with a count.
/// </summary>
internal sealed class PairSlot
{
	public object Left;

	public object Right;

	public int Count;
}
