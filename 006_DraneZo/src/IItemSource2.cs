/*
 * Disposable collection, enumerable as ICodeLabel, that adds named and commented entries from
 * either a stream or a byte array. It has a get/set System.IO.Compression level and writes itself
 * to a stream through Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

internal interface IItemSource2 : System.Collections.Generic.IEnumerable<ICodeLabel>, System.Collections.IEnumerable, System.IDisposable
{
    CompressionLevel GetCompressionLevel();
    void SetCompressionLevel(CompressionLevel level);
    ICodeLabel AddEntry(string name, string comment, Stream content);
    ICodeLabel AddEntry(string name, string comment, byte[] content);
    void Save(Stream output);
}
