/*
 * Enumerable stack contract that offers only Push and Pop, with no peek or count.
 */
using System.Runtime.CompilerServices;

internal interface IStack<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
	void Push(T item);

	T Pop();
}
