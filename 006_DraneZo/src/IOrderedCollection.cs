/*
 * Enumerable sequence of T with first, last, next and previous access, plus lookup by an eyt key.
 */
using System.Collections.Generic;

internal interface IOrderedCollection<T> : IEnumerable<T>, System.Collections.IEnumerable
{
	T First();

	T Last();

	T Next();

	T Previous();

	T this[eyt key] { get; }
}
