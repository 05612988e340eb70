/*
 * Disposable, enumerable archive of INamedShortValue entries, with get and set for options,
 * entries added from a Stream or a byte array, and loading from a stream.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal interface IArchive : IEnumerable<INamedShortValue>, IEnumerable, IDisposable
{
	CompressionLevel2 GetOptions();

	void SetOptions(CompressionLevel2 p0);

	INamedShortValue AddEntry(string p0, string p1, Stream p2);

	INamedShortValue AddEntry(string p0, string p1, byte[] p2);

	void ReadFrom(Stream p0);
}
