/*
 * Disposable session that opens a reader and a writer, each returned as a QuadPoint.
 */
using System;

internal interface IReaderSession : ISpanCollection, IDocumentNode5, IDisposable
{
    QuadPoint OpenReader();

    QuadPoint OpenWriter();
}
