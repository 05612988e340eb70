/*
 * Disposable document node that reports its position, containers, dictionary map and underlying
 * streams, and reads raw bytes or whole objects.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal interface DocumentSettings : IDocumentNode, IDisposable
{
    int GetPosition();

    List<IContainerState> GetContainers();

    PdfDictionary GetMap();

    IStyleContext2 ReadObject();

    int Read(byte[] buffer, int offset, int count, int mode);

    /// <summary>
    /// Reads an object after seeking, with offset measured from the standard SeekOrigin start,
    /// current or end.
    /// </summary>
    IStyleContext2 ReadObject(long offset, SeekOrigin origin);

    Stream GetStream();

    Stream GetBaseStream();
}
