/*
 * Disposable writer that exposes its settings and graphics document, and saves to a file name, to
 * a stream, or with save options alone.
 */
using System;
using System.IO;

internal interface IDocumentWriter2 : IDisposable
{
	DocumentSettings GetSettings();

	IGraphicsContext4 GetDocument();

	void Save(string fileName, DraneZo.SaveOptions options);

	void Save(Stream stream, DraneZo.SaveOptions options);

	void Save(DraneZo.SaveOptions options);
}
