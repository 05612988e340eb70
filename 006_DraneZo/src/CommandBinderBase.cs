/*
 * Abstract binder that registers named actions with a ScriptHost. Initialize receives the host,
 * and the protected Register overloads take actions with zero to three typed arguments.
 */
using System;

internal abstract class CommandBinderBase
{
	public abstract void Initialize(ScriptHost host);

	protected abstract void Register(ScriptHost host, string name, Action action);

	protected abstract void Register<T1>(ScriptHost host, string name, Action<T1> action);

	protected abstract void Register<T1, T2>(ScriptHost host, string name, Action<T1, T2> action);

	protected abstract void Register<T1, T2, T3>(ScriptHost host, string name, Action<T1, T2, T3> action);
}
