/*
 * Disposable data source around streams. It offers position-tracker segments, a fill, a parent
 * node, a read into a buffer with an extra int position, a Seek that returns a node, and separate
 * stream and writer accessors.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal interface IStreamWrapper : IDataSource, IDisposable
{
    List<IPositionTracker> GetSegments();

    IPdfDictionary2 GetFill();

    IDocumentNode GetParent8();

    int Read(byte[] buffer, int offset, int count, int position);

    IDocumentNode Seek(long offset, SeekOrigin origin);

    Stream GetStream();

    Stream GetWriter();
}
