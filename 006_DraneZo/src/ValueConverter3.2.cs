/*
 * Abstract value source that converts a TInput into its TValue.
 */
using DraneZo;


#pragma warning disable 1591

internal abstract class ValueConverter3<TValue, TInput> : ValueSource<TValue>
{
	protected abstract TValue Convert(TInput input);
}

#pragma warning restore 1591
