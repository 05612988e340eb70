/*
 * Abstract contract that wraps Action delegates of zero to three arguments into plain objects,
 * reads a named member from a target, and turns a value into a ScriptFunction.
 */
using System;

internal abstract class ActionBinder
{
	public abstract object Bind(Action action);

	public abstract object Bind<T>(Action<T> action);

	public abstract object Bind<T1, T2>(Action<T1, T2> action);

	public abstract object Bind<T1, T2, T3>(Action<T1, T2, T3> action);

	public abstract object GetMember(object target, string name);

	public abstract ScriptFunction Resolve(object value);
}
