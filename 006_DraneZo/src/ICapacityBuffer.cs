/// <summary>
/// Buffer of reference-type items with a capacity that can be read, set or reset.
/// </summary>
internal interface ICapacityBuffer<T> where T : class
{
	int GetCapacity();

	void SetCapacity(int capacity);

	void Reset();
}
