/*
 * Creates a disposable processor by fetching a delegate registered in TypeRegistry under the short
 * type argument and invoking it with the context, stream and render context.
 */
using System;
using System.IO;

internal static class ProcessorFactory
{
    public static IDisposable CreateProcessor(DocumentContext context, Stream stream, IRenderContext renderContext)
    {
        return TypeRegistry<Func<DocumentContext, Stream, IRenderContext, IDisposable>>.Get<short>().Invoke(context, stream, renderContext);
    }
}
