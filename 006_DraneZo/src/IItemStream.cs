/*
 * A disposable document reader with a settable integer position and length that also writes
 * buffered streams as items.
 */
using System;
using System.Collections.Generic;

internal interface IItemStream : IDocumentReader, INode2, IDisposable, IEntryProvider
{
	int GetPosition();

	void SetPosition(int position);

	int GetLength();

	void SetLength(int length);

	void WriteItems(IEnumerable<IBufferedStream> items);
}
