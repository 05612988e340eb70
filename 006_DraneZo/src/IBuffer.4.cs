/// <summary>
/// Generic buffer with Push, Enqueue, Pop and Peek, plus empty, full, count and capacity queries.
/// </summary>
internal interface IBuffer<T0>
{
	bool IsEmpty();

	T0 Peek();

	bool IsFull();

	T0 Pop();

	int Count();

	int Capacity();

	void Clear();

	void Push(T0 p0);

	void Enqueue(T0 p0);
}
