/*
 * Generic observer receiving a series of T values, an error carrying its Exception, or a
 * completion signal.
 */
using System;

internal interface IEventObserver<T>
{
	void OnNext(T value);

	void OnError(Exception exception);

	void OnCompleted();
}
