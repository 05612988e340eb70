/*
 * Disposable archive writer with a settable compression level. It adds named entries with comments
 * from either a stream or a byte array, enumerates the identifier holders that AddEntry returns,
 * and writes to an output stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal interface IArchiveWriter : IEnumerable<IIdentifierHolder>, System.Collections.IEnumerable, IDisposable
{
    CompressionLevel GetCompressionLevel();
    void SetCompressionLevel(CompressionLevel level);
    IIdentifierHolder AddEntry(string name, string comment, Stream content);
    IIdentifierHolder AddEntry(string name, string comment, byte[] content);
    void Write(Stream output);
}
