/*
 * Key made of a CellStyle owner, a name and an index, for hash-based lookups. Two keys are equal
 * when both owners are null or IsSameAs says they match, and both name and index are equal.
 */
using System;

internal sealed class ScopedNameKey
{
	internal CellStyle Owner;

	internal string Name;

	internal int Index;

	internal ScopedNameKey(CellStyle A_0, string A_1)
	{
		Owner = A_0;
		Name = A_1;
	}

	internal ScopedNameKey(CellStyle A_0, string A_1, int A_2)
	{
		Owner = A_0;
		Name = A_1;
		Index = A_2;
	}

	public override bool Equals(object A_0)
	{
		if (A_0 == null)
		{
			return false;
		}
		ScopedNameKey key = A_0 as ScopedNameKey;
		if (key == null)
		{
			return false;
		}
		return MatchesKey(key);
	}

	public bool MatchesKey(ScopedNameKey A_0)
	{
		if (A_0 == null)
		{
			return false;
		}
		bool flag = false;
		if (Owner == null && A_0.Owner == null)
		{
			flag = true;
		}
		else if (Owner != null && A_0.Owner != null && Owner.IsSameAs(A_0.Owner))
		{
			flag = true;
		}
		if (!flag)
		{
			return false;
		}
		// Name is called directly, so this key's Name must be non-null.
		if (Name.Equals(A_0.Name) && Index == A_0.Index)
		{
			return true;
		}
		return false;
	}

	public override int GetHashCode()
	{
		int num = (Owner != null) ? Owner.GetHashCode() : 0;
		int num2 = (Name != null) ? Name.GetHashCode() : 0;
		// Sums the three parts. The two-argument constructor leaves Index at 0, so such keys hash
		// on owner and name only.
		return num + num2 + Index;
	}
}
