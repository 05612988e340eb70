/*
 * Disposable stream-backed node with an entry count and list, byte reads into a buffer, seeking by
 * offset and SeekOrigin, duplication, and access to base and output streams.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal interface IStreamReader : INodeBase, IDisposable
{
    int GetCount();
    List<IDocumentNode3> GetEntries();
    INamedNodeCollection GetStream();
    IDocumentNode Duplicate();
    int ReadBytes(byte[] p0, int p1, int p2, int p3);
    IDocumentNode SeekTo(long p0, SeekOrigin p1);
    Stream GetBaseStream();
    Stream GetOutputStream();
}
