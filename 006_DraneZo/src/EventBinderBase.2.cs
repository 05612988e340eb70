/*
 * Base for binding handlers to a ybg target. Attach is the public entry point, and derived classes
 * register handlers by event name through overloads for actions that take zero to three arguments.
 */
using System;

internal abstract class EventBinderBase {
    public abstract void Attach(ybg target);
    protected abstract void RegisterHandler(ybg target, string eventName, Action handler);
    protected abstract void RegisterHandler<T1>(ybg target, string eventName, Action<T1> handler);
    protected abstract void RegisterHandler<T1, T2>(ybg target, string eventName, Action<T1, T2> handler);
    protected abstract void RegisterHandler<T1, T2, T3>(ybg target, string eventName, Action<T1, T2, T3> handler);
}
