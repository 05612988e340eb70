/*
 * Disposable collection that enumerates IPrioritized entries, with a ZlibLevel getter and setter,
 * a Load from a Stream, and two AddEntry overloads that take content as a Stream or a byte array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal interface IDocumentCollection : IEnumerable<IPrioritized>, IEnumerable, IDisposable
{
	ZlibLevel GetIndex();

	void SetIndex(ZlibLevel level);

	IPrioritized AddEntry(string name, string contentType, Stream content);

	IPrioritized AddEntry(string name, string contentType, byte[] content);

	void Load(Stream stream);
}
