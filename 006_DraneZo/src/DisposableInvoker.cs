/*
 * Looks up a cached delegate keyed by short and forwards the callback and state to it, returning
 * its disposable.
 */
using System;

internal static class DisposableInvoker
{
	public static IDisposable InvokeDisposable(TypedCallback<bool, uint[]> callback, object state)
	{
		Func<TypedCallback<bool, uint[]>, object, IDisposable> func = DelegateCache<Func<TypedCallback<bool, uint[]>, object, IDisposable>>.Resolve<short>();
		return func.Invoke(callback, state);
	}
}
