/*
 * Subscribes a handler taking jai.jak to events by name.
 */
using System;

internal interface ISubscriptionRegistry
{
	void Subscribe(string eventName, Action<jai.jak> handler);
}
