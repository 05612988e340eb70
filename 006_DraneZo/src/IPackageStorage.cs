/*
 * Disposable storage that Initialize binds to a stream filter, an owner and a stream; it offers
 * read, write and raw streams, a length, and part registration by completion handler.
 */
using System;
using System.IO;

interface IPackageStorage : IDisposable {
    void AddPart(CompletionHandler handler);

    void RemovePart(CompletionHandler handler);

    Stream OpenRead();

    Stream OpenWrite();

    IAttributeMap3 GetOwner();

    long GetLength();

    Stream GetRawStream();

    void Initialize(IStreamFilter filter, IAttributeMap3 owner, Stream stream);
}
