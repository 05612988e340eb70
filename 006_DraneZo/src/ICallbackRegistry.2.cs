/*
 * Registers and unregisters callbacks that take a single object argument.
 */
using System;

internal interface ICallbackRegistry
{
    void AddCallback(Action<object> arg0);

    void RemoveCallback(Action<object> arg0);
}
