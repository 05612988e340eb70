/*
 * Opens a stream for a document and session through a delegate looked up in TypeRegistry7, passing
 * leaveOpen through unchanged.
 */
using System;
using System.IO;

internal static class StreamOpener
{
	public static IDisposable OpenWrapped(DomDocument document, DocumentSession2 session, Stream stream, bool leaveOpen)
	{
		Func<DomDocument, DocumentSession2, Stream, bool, IDisposable> opener = TypeRegistry7<Func<DomDocument, DocumentSession2, Stream, bool, IDisposable>>.Get<short>();
		return opener.Invoke(document, session, stream, leaveOpen);
	}
}
