/*
 * Combines event, span and node access, disposal and an open flag.
 */
using System;

internal interface ISession : IEventSource, ISpanCollection, IDocumentNode5, IDisposable
{
    bool IsOpen();
    void SetOpen(bool open);
}
