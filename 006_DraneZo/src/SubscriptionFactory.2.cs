/*
 * Forwards element and enabled to a delegate obtained from yhc and returns its IDisposable.
 */
using System;

internal static class SubscriptionFactory
{
    public static IDisposable Subscribe(ElementInfo element, bool enabled)
    {
        return yhc<Func<ElementInfo, bool, IDisposable>>.ggbj<int>()(element, enabled);
    }
}
