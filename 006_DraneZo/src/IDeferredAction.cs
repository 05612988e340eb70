/*
 * Schedules an action under a cancellation token; because it is IDisposable, its owner must
 * dispose it when finished.
 */
using System;
using System.Threading;

internal interface IDeferredAction : IDisposable {
    void Schedule(CancellationToken cancellationToken, Action action);
}
