/*
 * Declares registration of success and error callbacks, each receiving an object.
 */
using System;

internal interface IHandlers
{
    void OnSuccess(Action<object> handler);
    void OnError(Action<object> handler);
}
