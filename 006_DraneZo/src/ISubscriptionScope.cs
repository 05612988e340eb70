/*
 * Subscribes an IEventObserver of T and returns an IDisposable handle for that subscription.
 */
using System;

internal interface ISubscriptionScope<T>
{
	IDisposable Subscribe(IEventObserver<T> observer);
}
