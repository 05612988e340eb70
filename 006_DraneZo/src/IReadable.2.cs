/*
 * Enumerable sequence that also reports its length.
 */
using System.Collections.Generic;

internal interface IReadable<T> : IEnumerable<T>, global::System.Collections.IEnumerable
{
	int Length();
}
