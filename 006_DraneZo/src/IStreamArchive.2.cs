/*
 * Disposable stream container with handler registration, read, write and raw streams, a
 * dictionary, a length, and transformed writing to an output.
 */
using System;
using System.IO;

internal interface IStreamArchive : IDisposable
{
	void AddEntry(ActionHandler2 handler);

	void RemoveEntry(ActionHandler2 handler);

	Stream OpenRead();

	Stream OpenWrite();

	IDictionaryNode GetDictionary();

	long GetLength();

	Stream OpenStream();

	void Write(IStreamTransform transform, IDictionaryNode dictionary, Stream output);
}
