/*
 * Builds a stream scope by fetching a delegate from TypeRegistry7 keyed by short, then invoking it
 * with both flags and the stream.
 */
using System;
using System.IO;

internal static class StreamScopeFactory
{
    public static IDisposable Create(bool first, bool second, Stream stream)
    {
        Func<bool, bool, Stream, IDisposable> func = TypeRegistry7<Func<bool, bool, Stream, IDisposable>>.Get<short>();
        IDisposable result = func(first, second, stream);
        return result;
    }
}
