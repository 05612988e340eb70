/*
 * Enumerable queue contract that offers only enqueue and dequeue.
 */
using System.Collections.Generic;

internal interface IQueue<T> : IEnumerable<T>
{
	void Enqueue(T item);

	T Dequeue();
}
