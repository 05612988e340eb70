/*
 * Fetches the delegate TypeRegistry7 holds under key type short and returns the disposable it
 * creates from target and state.
 */
using System;

internal static class DisposableFactory4
{
	public static IDisposable CreateDisposable(object target, Tuple<object, DocumentSession2> state)
	{
		return TypeRegistry7<Func<object, Tuple<object, DocumentSession2>, IDisposable>>.Get<short>()(target, state);
	}
}
