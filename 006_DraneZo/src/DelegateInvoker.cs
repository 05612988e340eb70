/*
 * Routes calls through one stored delegate that takes a target and an argument array. The nested
 * ActionInvoker instead runs an Action and returns null, which fits the same object-returning
 * shape.
 */
using System;

internal sealed class DelegateInvoker
{
	private sealed class ActionInvoker
	{
		public Action<object, object[]> action;

		internal object Invoke(object target, object[] args)
		{
			action.Invoke(target, args);
			return null;
		}
	}

	private readonly Func<object, object[], object> function;

	public DelegateInvoker(Func<object, object[], object> function)
	{
		this.function = function;
	}

	public object Invoke(object target, object[] args)
	{
		return function.Invoke(target, args);
	}
}
