/*
 * Binds a handler to a data source by fetching a delegate from GenericCache with type argument
 * short and returning whatever that delegate returns.
 */
using System;

internal static class ObserverBinding
{
    public static IDisposable Bind(DataSource source, ByteHandler<Request, Url, Context, byte[]> handler)
    {
        Func<DataSource, ByteHandler<Request, Url, Context, byte[]>, IDisposable> func = GenericCache<Func<DataSource, ByteHandler<Request, Url, Context, byte[]>, IDisposable>>.Get<short>();
        return func(source, handler);
    }
}
