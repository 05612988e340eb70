/*
 * Disposable index provider that also returns its indices as an int array.
 */
using System;

internal interface IIndexSource : IIndexProvider, IDisposable
{
	int[] GetIndices();
}
