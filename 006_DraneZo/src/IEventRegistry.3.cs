/*
 * Registers a handler taking exo.exp under a string event name.
 */
using System;

internal interface IEventRegistry
{
	void Register(string eventName, Action<exo.exp> handler);
}
