/*
 * Returns the IDisposable built by a factory delegate looked up in TypeRegistry7 under int,
 * passing all four arguments straight through.
 */
using System;
using System.IO;

internal static class StreamFilterFactory
{
	public static IDisposable CreateCryptoStream(DomDocument document, DocumentSession2 session, Stream stream, bool flag)
	{
		Func<DomDocument, DocumentSession2, Stream, bool, IDisposable> factory = TypeRegistry7<Func<DomDocument, DocumentSession2, Stream, bool, IDisposable>>.Get<int>();
		return factory(document, session, stream, flag);
	}
}
