/*
 * Disposable node container over stream data that reports its length and entries, reads into a
 * buffer with flags, seeks, and exposes input and output streams and reader and writer objects.
 */
using System.Collections.Generic;
using System.IO;
using System;

internal interface IDataStream : INodeContainer, System.IDisposable
{
    int GetLength();
    System.Collections.Generic.List<ITextRange2> GetEntries();
    INamedNodeCollection GetReader();
    PdfObject GetWriter();
    int Read(byte[] buffer, int offset, int count, int flags);
    PdfObject Seek(long offset, System.IO.SeekOrigin origin);
    System.IO.Stream GetInputStream();
    System.IO.Stream GetOutputStream();
}
