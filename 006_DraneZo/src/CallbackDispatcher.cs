/*
 * Abstract dispatcher that turns actions of zero to three arguments into objects, invokes a named
 * member on a target, and wraps values.
 */
using System;

internal abstract class CallbackDispatcher
{
	public abstract object Dispatch(Action action);

	public abstract object Dispatch<T>(Action<T> action);

	public abstract object Dispatch<T1, T2>(Action<T1, T2> action);

	public abstract object Dispatch<T1, T2, T3>(Action<T1, T2, T3> action);

	public abstract object Invoke(object target, string name);

	public abstract ebj Wrap(object value);
}
