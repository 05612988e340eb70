/*
 * Disposable document node exposing a count, a list of object streams, a dictionary, object lookup
 * with or without a seek offset and origin, a flagged Read into a byte buffer, and input and
 * output streams.
 */
using System.Collections.Generic;
using System.IO;

internal interface IBufferedSource : IDocumentNode, System.IDisposable
{
    int GetCount();
    List<IObjectStream> GetStreams();
    IObjectDictionary GetDictionary();
    IDocumentNode2 GetObject();
    int Read(byte[] buffer, int offset, int count, int flags);
    IDocumentNode2 GetObject(long offset, System.IO.SeekOrigin origin);
    Stream GetInputStream();
    Stream GetOutputStream();
}
