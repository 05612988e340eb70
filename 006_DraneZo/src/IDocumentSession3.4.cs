/*
 * Disposable document part with a session id and an open flag that can be read and set.
 */
using System;

internal interface IDocumentSession3 : IDocumentPart, IContentSource, IPdfElement, IDisposable
{
	string GetSessionId();

	bool IsOpen();

	void SetOpen(bool open);
}
