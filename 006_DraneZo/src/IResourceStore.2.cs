/*
 * Disposable resource store with ReadyHandler registration, read, write and general streams, a
 * PdfDictionary and a length. It also writes through a compression stream.
 */
using System;
using System.IO;

internal interface IResourceStore : IDisposable
{
	void AddResource(ReadyHandler p0);

	void RemoveResource(ReadyHandler p0);

	System.IO.Stream OpenRead();

	System.IO.Stream OpenWrite();

	PdfDictionary GetDictionary();

	long GetLength();

	System.IO.Stream OpenStream();

	void WriteResource(ICompressionStream p0, PdfDictionary p1, System.IO.Stream p2);
}
