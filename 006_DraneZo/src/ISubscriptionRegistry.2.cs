/*
 * Registers an Action handler for dyg.dyh values under a string name.
 */
using System;

internal interface ISubscriptionRegistry
{
	void Subscribe(string name, Action<dyg.dyh> handler);
}
