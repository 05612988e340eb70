/*
 * Looks up a factory delegate registered in TypeRegistry7 under the short type argument, then
 * invokes it with the document and stream.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
internal static class DisposableFactory5
{
	public static IDisposable CreateDisposable(DomDocument document, Stream stream)
	{
		Func<DomDocument, Stream, IDisposable> func = TypeRegistry7<Func<DomDocument, Stream, IDisposable>>.Get<short>();
		return func(document, stream);
	}
}
