/*
 * Observable-style source where Subscribe registers an observer and returns an IDisposable handle.
 */
using System;

internal interface ISubscribable<T> {
IDisposable Subscribe(IObserver<T> observer);
}
