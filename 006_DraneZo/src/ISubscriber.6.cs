/*
 * Accepts an observer and returns a disposable handle for that subscription.
 */
using System;

internal interface ISubscriber<T0> {
    IDisposable Subscribe(IObserver<T0> observer);
}
