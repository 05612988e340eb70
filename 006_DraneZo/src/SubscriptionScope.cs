/*
 * Starts observing mutations on a node for a handler and returns a disposable whose disposal
 * disconnects that observer, which ends the observation.
 */
using System;

internal sealed class SubscriptionScope
{
    public static IDisposable BeginScope(Node4 node, ElementsHandler handler, MetadataDictionary metadata)
    {
        var state = new ScopeState();
        var observer = new MutationObserver(handler);
        state.scope = observer;

        state.scope.Observe(node, metadata);

        // The returned scope holds the state's Release method, which calls Disconnect on the
        // observer created above.
        return Disposables.CreateScope(state.Release);
    }

    private sealed class ScopeState
    {
        public MutationObserver scope;

        internal void Release()
        {
            scope.Disconnect();
        }
    }
}
