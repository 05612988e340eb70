/*
 * Generic subscription contract that returns an IDisposable handle for an IObserver of T.
 */
using System;

internal interface ISubscriber<T>
{
    IDisposable Subscribe(IObserver<T> observer);
}
