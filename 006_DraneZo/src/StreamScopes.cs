/*
 * Gets a factory delegate from TypeRegistry7 keyed by short and calls it with the document and
 * stream, returning the resulting disposable scope.
 */
using System;
using System.IO;

internal static class StreamScopes
{
    public static IDisposable OpenStreamScope(DomDocument document, MemoryStream stream)
    {
        return TypeRegistry7<Func<DomDocument, MemoryStream, IDisposable>>.Get<short>()(document, stream);
    }
}
