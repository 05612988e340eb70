/*
 * Fetches the delegate registered for this signature with an int type argument and calls it with
 * the state.
 */
using System;

internal static class SubscriptionFactory
{
    public static IDisposable CreateSubscription(Pair2<Permission, bool> state)
    {
        Func<Pair2<Permission, bool>, IDisposable> factory = TypeRegistry7<Func<Pair2<Permission, bool>, IDisposable>>.Get<int>();
        return factory(state);
    }
}
