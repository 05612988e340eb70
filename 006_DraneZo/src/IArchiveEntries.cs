/*
 * Manages a disposable, enumerable set of IRecord entries that takes new entries from a stream or
 * a byte array and writes the whole set to one stream. Options are read and replaced as a
 * CompressionLevel2 value.
 */
using System;
using System.IO;

internal interface IArchiveEntries : System.Collections.Generic.IEnumerable<IRecord>, System.Collections.IEnumerable, System.IDisposable
{
    CompressionLevel2 GetOptions();
    void SetOptions(CompressionLevel2 options);
    /// <summary>
    /// Both AddEntry overloads return the IRecord that was created for the added content.
    /// </summary>
    IRecord AddEntry(string name, string contentType, System.IO.Stream content);
    IRecord AddEntry(string name, string contentType, byte[] content);
    void Save(System.IO.Stream stream);
}
