/*
 * A stream fingerprint paired with a string key. Two instances are equal only when the base
 * fingerprints match and the keys are equal by ordinal comparison, with two null keys counting as
 * equal. The equality operators route through object.Equals, so a null on either side is handled
 * before the override runs.
 */
using System.IO;

internal sealed class KeyedStream : StreamFingerprint
{
	private readonly string key;

	public KeyedStream(Stream A_0, string A_1)
		: base(A_0)
	{
		key = A_1;
	}

	public bool IsKeyEqual(KeyedStream A_0)
	{
		if ((object)A_0 == null)
		{
			return false;
		}
		if ((object)this == A_0)
		{
			return true;
		}
		return EqualsFingerprint(A_0) && string.Equals(key, A_0.key);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if ((object)this == obj)
		{
			return true;
		}
		// A non-KeyedStream argument becomes null through the as cast, so IsKeyEqual returns
		// false.
		return IsKeyEqual(obj as KeyedStream);
	}

	public override int GetHashCode()
	{
		// Combines the base hash with the key hash. For example, a base hash of 5 with a null key
		// gives 5*397 ^ 0 = 1985.
		int num = base.GetHashCode() * 397;
		return num ^ ((key == null) ? 0 : key.GetHashCode());
	}

	public static bool operator ==(KeyedStream A_0, KeyedStream A_1)
	{
		return object.Equals(A_0, A_1);
	}

	public static bool operator !=(KeyedStream A_0, KeyedStream A_1)
	{
		return !object.Equals(A_0, A_1);
	}
}
