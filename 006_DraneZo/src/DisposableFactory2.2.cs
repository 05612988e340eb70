/*
 * Fetches the delegate registered in TypeRegistry under short, calls it with both arguments and
 * returns its disposable.
 */
#pragma warning disable 1591

using System;

internal static class DisposableFactory2
{
    public static IDisposable InvokeFactory(DocumentContext arg1, IRenderContext arg2)
    {
        Func<DocumentContext, IRenderContext, IDisposable> func = TypeRegistry<Func<DocumentContext, IRenderContext, IDisposable>>.Get<short>();
        return func(arg1, arg2);
    }
}
