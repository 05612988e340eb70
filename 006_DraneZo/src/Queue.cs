/*
 * Queue contract offering both Enqueue and Push, along with Peek, Dequeue, Count and Capacity.
 */
using System.Collections.Generic;

internal interface Queue<T0>
{
	bool IsEmpty();

	T0 Peek();

	bool HasItems();

	T0 Dequeue();

	int Count();

	int Capacity();

	void Clear();

	void Enqueue(T0 p0);

	void Push(T0 p0);
}
