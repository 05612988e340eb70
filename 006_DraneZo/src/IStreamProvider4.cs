/*
 * Disposable provider that opens an IImageProvider and extends IIndexSource.
 */
using System;

internal interface IStreamProvider4 : IIndexSource, IDisposable
{
    IImageProvider Open();
}
