/*
 * Disposable archive contract that adds and removes entries, exposes input, output and data
 * streams, a trailer dictionary and a length, and writes filtered entries.
 */
using System;
using System.IO;

internal interface IArchive : IDisposable
{
    void AddEntry(ArchiveEntry entry);
    void RemoveEntry(ArchiveEntry entry);
    Stream GetInputStream();
    Stream GetOutputStream();
    IObjectDictionary GetTrailer();
    long GetLength();
    Stream GetDataStream();
    void WriteEntry(IStreamFilter filter, IObjectDictionary parameters, Stream data);
}
