/*
 * Disposable response stream that opens a dyr for a given ResourceContext.
 */
using System;

internal interface IDisposableSource2 : IResponseStream, IDisposable
{
    dyr Open(ResourceContext p0);
}
