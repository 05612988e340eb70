/*
 * Subscribes an IObserver<T> and returns an IDisposable handle for that subscription.
 */
using System;
internal interface IDeferredSubscriber<T>
{
    System.IDisposable Subscribe(IObserver<T> observer);
}
