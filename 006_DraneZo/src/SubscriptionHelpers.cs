/*
 * Fetches a handler delegate from TypeRegistry7 under the short type key, then invokes it with the
 * session and request and returns its IDisposable.
 */
using System;

internal static class SubscriptionHelpers
{
    public static IDisposable Subscribe(DocumentSession2 session, Quadruple<ResponseWrapper, Url, MediaType, byte[]> request)
    {
        Func<DocumentSession2, Quadruple<ResponseWrapper, Url, MediaType, byte[]>, IDisposable> handler =
            TypeRegistry7<Func<DocumentSession2, Quadruple<ResponseWrapper, Url, MediaType, byte[]>, IDisposable>>.Get<short>();
        return handler.Invoke(session, request);
    }
}
