/*
 * Disposable stream contract exposing position, segments, length, seeking, positional reads and
 * separate reader and writer streams.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal interface IBufferedStream2 : PdfContext, IDisposable
{
    int GetPosition();
    List<IBlobStream> GetSegments();
    IPropertyMap GetLength();
    PdfObject Seek();
    /// <summary>
    /// Unlike Stream.Read, this Read takes an explicit position as well as a buffer offset and
    /// count.
    /// </summary>
    int Read(byte[] buffer, int offset, int count, int position);
    PdfObject Seek(long offset, SeekOrigin origin);
    Stream GetReader();
    Stream GetWriter();
}
