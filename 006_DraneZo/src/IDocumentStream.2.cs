/*
 * A cloneable, disposable stream handle that reports open and seekable state and offers four ways
 * to obtain another IDocumentStream.
 */
using System;

internal interface IDocumentStream : IHandlerRegistry2, ICloneable, IDisposable
{
    bool IsOpen();
    bool CanSeek();
    IDocumentStream Copy();
    IDocumentStream Duplicate();
    IDocumentStream Slice();
    IDocumentStream Reopen();
}
