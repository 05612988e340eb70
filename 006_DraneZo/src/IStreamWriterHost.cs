/*
 * Disposable host with get and set pairs for a text writer, a stream, a file name and a temp path.
 */
using System;
using System.IO;

internal interface IStreamWriterHost : IDisposable
{
	TextWriter GetTextWriter();

	void SetTextWriter(TextWriter writer);

	Stream GetStream();

	void SetStream(Stream stream);

	string GetFileName();

	void SetFileName(string fileName);

	string GetTempPath();

	void SetTempPath(string tempPath);
}
