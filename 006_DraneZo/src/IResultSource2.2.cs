/*
 * Disposable interface exposing one getter that returns an IByteSource.
 */
using System;

internal interface IResultSource2 : IDisposable
{
	IByteSource GetResultSet();
}
