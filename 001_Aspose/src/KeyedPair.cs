/*
 * Matches Position2 values against an optional key, compared with Equals, and two optional
 * Criteria applied to the results of bjbt and bjbu. The Criteria are stored and handed out as
 * clones, so the pair never shares a caller's instance, while the key is kept by reference.
 */
using System;

internal sealed class KeyedPair : IMatchable<Position2>, ICloneable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Position2 key;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Criteria first;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Criteria second;

	public KeyedPair()
	{
	}

	private KeyedPair(KeyedPair c)
	{
		// The getters already return clones, so the copy shares only the key with its source.
		key = c.GetKey();
		first = c.GetFirst();
		second = c.GetSecond();
	}

	private static Criteria CloneCriteria(Criteria c)
	{
		return (Criteria)(c != null ? c.Clone() : null);
	}

	public Position2 GetKey()
	{
		return key;
	}

	public void SetKey(Position2 c)
	{
		key = c;
	}

	public Criteria GetFirst()
	{
		return CloneCriteria(first);
	}

	public void SetFirst(Criteria c)
	{
		first = CloneCriteria(c);
	}

	public Criteria GetSecond()
	{
		return CloneCriteria(second);
	}

	public void SetSecond(Criteria c)
	{
		second = CloneCriteria(c);
	}

	public bool Matches(Position2 c)
	{
		// Each null field is skipped, so a freshly constructed pair matches every non-null input.
		if (c == null)
		{
			return false;
		}
		if (key != null && !key.Equals(c))
		{
			return false;
		}
		if (first != null && !first.Matches(c.bjbt()))
		{
			return false;
		}
		if (second != null && !second.Matches(c.bjbu()))
		{
			return false;
		}
		return true;
	}

	public object Clone()
	{
		return new KeyedPair(this);
	}
}
