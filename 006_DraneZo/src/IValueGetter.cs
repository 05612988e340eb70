/*
 * A generic getter that returns a T and also reads flags and flushes.
 */
using System.Runtime.CompilerServices;

internal interface IValueGetter<T> : IFlagReader, IFlushable2
{
	[SpecialName]
	T GetObject();
}
