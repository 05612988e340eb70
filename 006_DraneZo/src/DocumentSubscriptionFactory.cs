/*
 * Looks up the delegate registered in TypeRegistry7 for this exact delegate signature with a short
 * type argument, then invokes it with the caller's owner, document and state.
 */
using System;

internal static class DocumentSubscriptionFactory
{
    public static IDisposable CreateSubscription(DisposableBase2 owner, DomDocument document, Pair2<bool, int> state)
    {
        Func<DisposableBase2, DomDocument, Pair2<bool, int>, IDisposable> factory = TypeRegistry7<Func<DisposableBase2, DomDocument, Pair2<bool, int>, IDisposable>>.Get<short>();
        return factory(owner, document, state);
    }
}
