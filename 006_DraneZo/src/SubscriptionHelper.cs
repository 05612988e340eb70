/*
 * Forwards both arguments to a delegate looked up in TypeRegistry7 for type short.
 */
using System;

internal static class SubscriptionHelper
{
    public static IDisposable Subscribe(IPrintSession a, DisposableBase2 b)
    {
        return TypeRegistry7<Func<IPrintSession, DisposableBase2, IDisposable>>.Get<short>()(a, b);
    }
}
