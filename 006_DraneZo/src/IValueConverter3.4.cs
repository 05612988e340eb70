/*
 * Tries to convert an IReadyState to a Type with a fallback delegate, and returns success with the
 * result through an out parameter.
 */
using System;

internal interface IValueConverter3
{
	bool TryConvert(IReadyState state, Type type, Func<IReadyState, Type, object> fallback, out object result);
}
