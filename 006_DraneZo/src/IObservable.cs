/*
 * Contract for registering and removing handlers of type Action<object>.
 */
using System;

internal interface IObservable
{
	void Subscribe(Action<object> handler);

	void Unsubscribe(Action<object> handler);
}
