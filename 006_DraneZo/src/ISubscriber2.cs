/*
 * Registers an Action handler taking ElementEventArgs under an event-name string.
 */
using System;

internal interface ISubscriber2
{
	void Subscribe(string eventName, Action<ElementEventArgs> handler);
}
