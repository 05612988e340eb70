/*
 * Object node that is disposable and hands out an event queue.
 */
using System;

internal interface IEventPort : IObjectNode, IDisposable
{
    IEventQueue GetEventQueue();
}
