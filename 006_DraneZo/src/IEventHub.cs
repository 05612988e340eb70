/*
 * Subscribes and unsubscribes handlers that take a single object argument.
 */
using System;

internal interface IEventHub
{
	void Subscribe(Action<object> handler);

	void Unsubscribe(Action<object> handler);
}
