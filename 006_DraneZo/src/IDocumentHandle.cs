/*
 * Disposable wsp handle that returns an IRangeReader through GetHandle.
 */
using System;

internal interface IDocumentHandle : wsp, IDisposable
{
    IRangeReader GetHandle();
}
