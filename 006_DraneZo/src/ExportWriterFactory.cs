/*
 * Fetches the factory delegate registered in TypeRegistry under the short key type and calls it
 * with all four arguments, returning the disposable writer it builds.
 */
using System;
using System.IO;

internal static class ExportWriterFactory
{
    /// <summary>
    /// Creates a writer through the registered factory.
    /// </summary>
    public static IDisposable CreateWriter(DocumentContext context, CreationContext creationContext, Stream contents,
        bool option)
    {
        Func<DocumentContext, CreationContext, Stream, bool, IDisposable> factory =
            TypeRegistry<Func<DocumentContext, CreationContext, Stream, bool, IDisposable>>.Get<short>();
        return factory(context, creationContext, contents, option);
    }
}
