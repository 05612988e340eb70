/*
 * Abstract contract that wraps delegates of zero to three arguments as plain objects, reads a
 * named property from an object and converts any value to an IResult.
 */
using System;

internal abstract class ActionInvoker
{
	public abstract object Wrap(Action action);

	public abstract object Wrap<T>(Action<T> action);

	public abstract object Wrap<T1, T2>(Action<T1, T2> action);

	public abstract object Wrap<T1, T2, T3>(Action<T1, T2, T3> action);

	public abstract object GetProperty(object target, string name);

	public abstract IResult Convert(object value);
}
