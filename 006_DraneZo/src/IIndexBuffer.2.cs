/*
 * Disposable buffer that exposes its contents as an integer index array.
 */
using System;

internal interface IIndexBuffer : IBuffer, IDisposable
{
	int[] GetIndices();
}
