/*
 * Abstract text provider that dispatches a struct value on its own, with one named argument, or
 * with an array of named arguments.
 */
using System.Collections.Generic;

internal abstract class ValueDispatcherBase<T> : ITextProvider where T : struct
{
	public abstract void Dispatch(T value);

	public abstract void Dispatch(T value, KeyValuePair<string, object> argument);

	public abstract void Dispatch(T value, KeyValuePair<string, object>[] arguments);
}
