/// <summary>
/// Index holder that also returns an array of int slots.
/// </summary>
internal interface IIndexProvider : IIndexHolder
{
	int[] GetSlots();
}
