/*
 * Abstract contract that turns delegates of zero to three arguments into opaque objects, reads a
 * named property, and converts values to fvl.
 */
using System;

internal abstract class ActionInvoker
{
	public abstract object Bind(Action action);

	public abstract object Bind<T>(Action<T> action);

	public abstract object Bind<T1, T2>(Action<T1, T2> action);

	public abstract object Bind<T1, T2, T3>(Action<T1, T2, T3> action);

	public abstract object GetProperty(object target, string name);

	public abstract fvl ToFunction(object value);
}
