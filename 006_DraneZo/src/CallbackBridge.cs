/*
 * Abstract bridge that takes delegates of zero to three arguments and returns each as an object.
 * It also reads a named property from a target and wraps any value.
 */
using System;

internal abstract class CallbackBridge
{
	public abstract object Invoke(Action action);

	public abstract object Invoke<T>(Action<T> action);

	public abstract object Invoke<T1, T2>(Action<T1, T2> action);

	public abstract object Invoke<T1, T2, T3>(Action<T1, T2, T3> action);

	public abstract object GetProperty(object target, string name);

	public abstract geo Wrap(object value);
}
