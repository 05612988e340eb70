/*
 * Disposable writer, node cursor and data reader with an open flag that can be read and set.
 */
using System;

internal interface IReaderSession : IWriter, INodeCursor, IDataReader, IDisposable
{
    bool IsOpen();
    void SetOpen(bool open);
}
