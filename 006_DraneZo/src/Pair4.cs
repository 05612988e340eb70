/*
 * Holds two mutable values and compares pairs component by component through the default equality
 * comparers, with a hash built from the same comparers. Text output passes the first and second
 * values as format arguments, in that order.
 */
using System;
using System.Collections.Generic;

#pragma warning disable CS1591
#pragma warning disable SA1600

/// <summary>
/// Generic pair of values supporting value equality semantics.
/// </summary>
internal sealed class Pair4<T0, T1> : IFormattable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private T0 first;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private T1 second;

	private static readonly IEqualityComparer<T0> firstComparer = EqualityComparer<T0>.Default;

	private static readonly IEqualityComparer<T1> secondComparer = EqualityComparer<T1>.Default;

	public Pair4(T0 t0, T1 t1)
	{
		SetFirst(t0);
		SetSecond(t1);
	}

	public T0 GetFirst()
	{
		return first;
	}

	public void SetFirst(T0 t0)
	{
		first = t0;
	}

	public T1 GetSecond()
	{
		return second;
	}

	public void SetSecond(T1 t1)
	{
		second = t1;
	}

	public override int GetHashCode()
	{
		// A null component adds nothing: a first hash of 5 and a second hash of 2 give (5 << 3) ^
		// 2 = 42, and a null first leaves just the second's hash.
		int num = 0;
		if (GetFirst() != null)
		{
			num = firstComparer.GetHashCode(GetFirst());
		}

		if (GetSecond() != null)
		{
			num = (num << 3) ^ secondComparer.GetHashCode(GetSecond());
		}

		return num;
	}

	public override bool Equals(object obj)
	{
		// The as-cast requires identical type arguments, so a pair of other types is never equal.
		Pair4<T0, T1> other = obj as Pair4<T0, T1>;
		if (other == null)
		{
			return false;
		}

		return firstComparer.Equals(GetFirst(), other.GetFirst()) && secondComparer.Equals(GetSecond(), other.GetSecond());
	}

	public override string ToString()
	{
		return ToString(null, System.Globalization.CultureInfo.CurrentCulture);
	}

	public string ToString(string? format, IFormatProvider? formatProvider)
	{
		// A null format falls back to a stored format string.
		return string.Format(formatProvider, format ?? StringDecoder2.GetString(1580242607), GetFirst(), GetSecond());
	}
}
