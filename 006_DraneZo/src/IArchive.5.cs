/*
 * Disposable, enumerable set of ITextValue entries with a readable and settable CompressionLevel.
 * Entries are added from a Stream or a byte array, and Load reads a stream.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

#nullable disable
internal interface IArchive : IEnumerable<ITextValue>, System.Collections.IEnumerable, System.IDisposable
{
  CompressionLevel GetMetadata();

  void SetMetadata(CompressionLevel p0);

  ITextValue AddEntry(string p0, string p1, Stream p2);

  ITextValue AddEntry(string p0, string p1, byte[] p2);

  void Load(Stream p0);
}
