/*
 * Disposable saver that exposes its buffered stream and document state. It saves with SaveOptions
 * to a file path, to a caller's stream, or with no destination argument. Each form also has a
 * cancellable async version.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DraneZo;

internal interface IDocumentSaver2 : IDisposable
{
	IBufferedStream2 GetStream();

	IDocumentState2 GetState();

	void Save(string outputFilePath, SaveOptions saveOptions);

	void Save(Stream stream, SaveOptions saveOptions);

	void Save(SaveOptions saveOptions);

	Task SaveAsync(string outputFilePath, SaveOptions saveOptions, CancellationToken cancellationToken);

	Task SaveAsync(Stream stream, SaveOptions saveOptions, CancellationToken cancellationToken);

	Task SaveAsync(SaveOptions saveOptions, CancellationToken cancellationToken);
}
