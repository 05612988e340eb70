/*
 * Reads a record length for a document node, synchronously or as a Task; Decode takes the node by
 * ref, so it may replace the caller's variable.
 */
using System;

internal interface IRecordCodec
{
    System.Threading.Tasks.Task<long> ReadLengthAsync(Document2 document, IDocumentNode node);
    long ReadLength(Document2 document, IDocumentNode node);
    void Decode(Buffer buffer, ref IDocumentNode node);
}
