/*
 * Holds four values of one type as a mutable value type that compares, hashes, enumerates and
 * formats them in first, second, third, fourth order, with public getters and internal setters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal struct Quadruple2<T0> : IRectangleEnumerable<T0>, IEnumerable<T0>, IEnumerable, System.IEquatable<Quadruple2<T0>>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private T0 first;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private T0 second;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private T0 third;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private T0 fourth;

	public Quadruple2(T0 first, T0 second, T0 third, T0 fourth)
	{
		this.first = first;
		this.second = second;
		this.third = third;
		this.fourth = fourth;
	}

	public T0 GetFirst()
	{
		return first;
	}

	internal void SetFirst(T0 value)
	{
		first = value;
	}

	public T0 GetSecond()
	{
		return second;
	}

	internal void SetSecond(T0 value)
	{
		second = value;
	}

	public T0 GetThird()
	{
		return third;
	}

	internal void SetThird(T0 value)
	{
		third = value;
	}

	public T0 GetFourth()
	{
		return fourth;
	}

	internal void SetFourth(T0 value)
	{
		fourth = value;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (obj is Quadruple2<T0>)
		{
			return Equals((Quadruple2<T0>)obj);
		}
		return false;
	}

	/// <summary>
	/// Compares field by field with the default comparer for T0 and stops at the first mismatch, so
	/// later fields are not compared.
	/// </summary>
	public bool Equals(Quadruple2<T0> other)
	{
		EqualityComparer<T0> comparer = EqualityComparer<T0>.Default;
		if (comparer.Equals(GetFirst(), other.GetFirst()))
		{
			if (comparer.Equals(GetSecond(), other.GetSecond()))
			{
				if (comparer.Equals(GetThird(), other.GetThird()))
				{
					return comparer.Equals(GetFourth(), other.GetFourth());
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Copies the four current fields, in order, into a new ItemSequence and returns that
	/// sequence's enumerator.
	/// </summary>
	public IEnumerator<T0> GetEnumerator()
	{
		ItemSequence<T0> sequence = new ItemSequence<T0>();
		sequence.FirstItem = first;
		sequence.SecondItem = second;
		sequence.ThirdItem = third;
		sequence.FourthItem = fourth;
		return sequence.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	/// <summary>
	/// Folds each hash as h*23+next, starting from 391. With all four hashes zero this gives
	/// ((391*23)*23)*23 = 4757297, and in an unchecked context larger values wrap around.
	/// </summary>
	public override int GetHashCode()
	{
		EqualityComparer<T0> comparer = EqualityComparer<T0>.Default;
		return (((391 + comparer.GetHashCode(first)) * 23 + comparer.GetHashCode(second)) * 23 + comparer.GetHashCode(third)) * 23 + comparer.GetHashCode(fourth);
	}

	public override string ToString()
	{
		// Passes the four values as format arguments 0 to 3 to a format string obtained from
		// StringDecoder2.
		return string.Format(StringDecoder2.GetString(1580288152), GetFirst(), GetSecond(), GetThird(), GetFourth());
	}
}
