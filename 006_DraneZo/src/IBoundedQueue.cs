/// <summary>
/// Generic queue with a capacity, fullness checks and both Enqueue and Push insertion.
/// </summary>
internal interface IBoundedQueue<T>
{
	bool IsEmpty();

	T Peek();

	bool IsFull();

	T Dequeue();

	int Count();

	int Capacity();

	void Clear();

	void Enqueue(T item);

	void Push(T item);
}
