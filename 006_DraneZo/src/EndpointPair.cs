/*
 * Immutable pair of CssValue items with value equality: ==, != and Equals all compare both items
 * through MatchesPair, and the hash combines them in order.
 */
using System;

internal struct EndpointPair : ICounter4
{
	public static readonly EndpointPair Empty = new EndpointPair(CssValue.Initial, CssValue.Initial);

	private readonly CssValue first;

	private readonly CssValue second;

	public EndpointPair(CssValue firstValue, CssValue secondValue)
	{
		first = firstValue;
		second = secondValue;
	}

	internal CssValue GetFirst()
	{
		return first;
	}

	internal CssValue GetSecond()
	{
		return second;
	}

	/// <summary>
	/// True only when both values are zero numbers; the second is checked only if the first is.
	/// </summary>
	internal bool BothValid()
	{
		if (first.IsZeroNumber())
		{
			return second.IsZeroNumber();
		}
		return false;
	}

	public static bool operator !=(EndpointPair left, EndpointPair right)
	{
		return !(left == right);
	}

	public static bool operator ==(EndpointPair left, EndpointPair right)
	{
		return left.MatchesPair(right);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (!(obj is EndpointPair))
		{
			return false;
		}
		return MatchesPair((EndpointPair)obj);
	}

	public bool MatchesPair(EndpointPair other)
	{
		if (first.Equals(other.first))
		{
			return second.Equals(other.second);
		}
		return false;
	}

	public int ComputeHash()
	{
		// Order-sensitive: item hashes 1 and 2 give (391+1)*23+2 = 9018, while swapped they give
		// (391+2)*23+1 = 9040; large hashes wrap in the default unchecked context.
		return ((391 + first.GetHashCode()) * 23) + second.GetHashCode();
	}

	public override int GetHashCode()
	{
		return ComputeHash();
	}

	public override string ToString()
	{
		return string.Format(StringDecoder2.GetString(1580289565), (object)first, (object)second);
	}
}
