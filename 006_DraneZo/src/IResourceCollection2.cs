/*
 * Disposable, enumerable collection of ICodeHolder entries with a CompressionLevel4. Entries are
 * added from a Stream or byte array, each with a name and content type and each returning its
 * holder, and removed by Stream.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal interface IResourceCollection2 : IEnumerable<ICodeHolder>, IEnumerable, IDisposable

{

	public abstract CompressionLevel4 GetCompressionLevel();

	public abstract void Attach(CompressionLevel4 level);

	public abstract ICodeHolder AddStream(string name, string contentType, Stream stream);

	public abstract ICodeHolder AddBytes(string name, string contentType, byte[] data);

	public abstract void Remove(Stream stream);
}
