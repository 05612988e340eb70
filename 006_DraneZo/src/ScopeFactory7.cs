/*
 * Gets a factory delegate from TypeRegistry7 keyed by short and returns the disposable scope it
 * creates.
 */
using System;
using System.IO;

internal static class ScopeFactory7
{
    public static IDisposable CreateScope(DomDocument resources, Stream stream, IPrintSession context)
    {
        var factory = TypeRegistry7<Func<DomDocument, Stream, IPrintSession, IDisposable>>.Get<short>();
        return factory(resources, stream, context);
    }
}
