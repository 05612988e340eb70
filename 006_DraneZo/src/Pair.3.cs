/*
 * A mutable holder for two values of independent types. The constructor uses the same setters as
 * callers do. ToTuple captures the current values, so later setter calls leave that tuple
 * unchanged.
 */
using System;

internal sealed class Pair<T0, T1>
{
	private T0 first;

	private T1 second;

	public Pair(T0 first, T1 second)
	{
		SetFirst(first);
		SetSecond(second);
	}

	internal T0 GetFirst()
	{
		return first;
	}

	internal void SetFirst(T0 value)
	{
		first = value;
	}

	internal T1 GetSecond()
	{
		return second;
	}

	internal void SetSecond(T1 value)
	{
		second = value;
	}

	public Tuple<T0, T1> ToTuple()
	{
		return new Tuple<T0, T1>(GetFirst(), GetSecond());
	}
}
