/*
 * Disposable DOM node over an object stream. It exposes cursor entries, the trailer dictionary and
 * object lookup by seeking. It also supports reads at an explicit position and gives access to its
 * stream and raw stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal interface IObjectStream : IDomNode, IDisposable
{
    List<ICursorStream> GetEntries();
    PdfDictionary GetTrailer();
    IDocumentObject GetObject();
    int Read(byte[] buffer, int offset, int count, int position);
    IDocumentObject SeekObject(long offset, SeekOrigin origin);
    Stream GetStream();
    Stream GetRawStream();
}
