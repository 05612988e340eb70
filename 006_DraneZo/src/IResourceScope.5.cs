/*
 * Disposable scope that exposes its scope value as an IByteValue.
 */
using System;

internal interface IResourceScope : IDisposable
{
	IByteValue GetScope();
}
