/*
 * Abstract contract that binds handlers of zero to three arguments to a named event on a
 * ScriptHostBase and later detaches from that host. Attach is protected while Detach is public, so
 * only subclasses attach and any caller may detach.
 */
using System;

internal abstract class EventBinderBase
{
	public abstract void Detach(ScriptHostBase host);

	protected abstract void Attach(ScriptHostBase host, string eventName, Action handler);

	protected abstract void Attach<T1>(ScriptHostBase host, string eventName, Action<T1> handler);

	protected abstract void Attach<T1, T2>(ScriptHostBase host, string eventName, Action<T1, T2> handler);

	protected abstract void Attach<T1, T2, T3>(ScriptHostBase host, string eventName, Action<T1, T2, T3> handler);
}
