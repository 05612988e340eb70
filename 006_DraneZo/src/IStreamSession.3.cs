/*
 * Disposable stream session with input, output and result streams, a node collection, a length and
 * completion callbacks, plus Process that runs a filter over nodes into an output stream.
 */
using System;
using System.IO;

internal interface IStreamSession : IDisposable
{
    void   AddCompletionCallback(CompletionCallback callback);
    void   RemoveCompletionCallback(CompletionCallback callback);
    Stream   GetInputStream();
    Stream   GetOutputStream();
    INodeCollection   GetNodes();
    long     GetLength();
    Stream   GetResultStream();
    void   Process(IStreamFilter filter, INodeCollection nodes, Stream output);
}
