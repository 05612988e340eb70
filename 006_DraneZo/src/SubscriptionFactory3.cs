/*
 * Fetches the delegate that TypeRegistry7 holds under short and returns its result for the pair.
 */
using System;

internal static class SubscriptionFactory3 {
    public static System.IDisposable Subscribe(Pair2<Permission, bool> a) {
        var to = TypeRegistry7<Func<Pair2<Permission, bool>, IDisposable>>.Get<short>();
        var r = to(a);
        return r;
    }
}
