/*
 * Lets callers add and remove handlers that take a single object argument.
 */
using System;

internal interface IActionRegistry
{
    void AddHandler(Action<object> handler);

    void RemoveHandler(Action<object> handler);
}
