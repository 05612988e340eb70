/*
 * Contract for adding and removing Action<object> callbacks that receive an untyped argument.
 */
using System;

internal interface IActionHandler
{
	void AddHandler(Action<object> handler);

	void RemoveHandler(Action<object> handler);
}
