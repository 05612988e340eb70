/*
 * A mutable generic triple whose constructor stores the three values through the setters. ToTuple
 * builds a new System.Tuple from the current values, so later setter calls do not change a tuple
 * already returned.
 */
using System;

internal sealed class Triple2<T0, T1, T2>
{
	private T0 first;

	private T1 second;

	private T2 third;

	public Triple2(T0 first, T1 second, T2 third)
	{
		SetFirst(first);
		SetSecond(second);
		SetThird(third);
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

	internal T2 GetThird()
	{
		return third;
	}

	internal void SetThird(T2 value)
	{
		third = value;
	}

	public Tuple<T0, T1, T2> ToTuple()
	{
		return new Tuple<T0, T1, T2>(GetFirst(), GetSecond(), GetThird());
	}
}
