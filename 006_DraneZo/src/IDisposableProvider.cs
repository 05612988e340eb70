/*
 * Acquire takes a callback sink for values of T and returns an IDisposable handle to the caller.
 */
using System;

internal interface IDisposableProvider<T>
{
    IDisposable Acquire(ICallbackSink<T> callback);
}
