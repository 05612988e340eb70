/*
 * Acts as a value-equality key that pairs a binding with a reference and carries a set of flag
 * bits, which the Is* methods test one bit at a time. Equals, GetHashCode and both operators all
 * rest on the same three parts: the binding's GetSource() result, the reference, and the flags.
 */
using System;

internal sealed partial class CacheKey2 : IEquatable<CacheKey2>
{
	private readonly BindingInfo2 source;

	private readonly ReferenceInfo value;

	private readonly KeyFlags flags;

	internal CacheKey2(BindingInfo2 mimeType, ReferenceInfo charset)
	{
		source = mimeType;
		value = charset;
	}

	internal ValueKind2 GetKind()
	{
		return source.GetSource();
	}

	internal bool IsLocked()
	{
		return (flags & KeyFlags.xndj) == KeyFlags.xndj;
	}

	internal bool IsExpired()
	{
		return (flags & KeyFlags.xndo) == KeyFlags.xndo;
	}

	internal bool IsDirty()
	{
		return (flags & KeyFlags.xndk) == KeyFlags.xndk;
	}

	internal bool IsShared()
	{
		return (flags & KeyFlags.xndm) == KeyFlags.xndm;
	}

	internal bool IsPersistent()
	{
		return (flags & KeyFlags.xndn) == KeyFlags.xndn;
	}

	public ReferenceInfo GetValue()
	{
		return value;
	}

	internal BindingInfo2 GetSource()
	{
		return source;
	}

	public bool Equals(CacheKey2 other)
	{
		if ((object)other == null)
		{
			return false;
		}
		if ((object)this == other)
		{
			return true;
		}
		// Only the binding's kind takes part in the comparison, so two keys built from different
		// bindings that report the same kind still compare equal.
		if (source.GetSource().Equals(other.source.GetSource()) && value.Equals(other.value))
		{
			return flags == other.flags;
		}
		return false;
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
		if (obj.GetType() != GetType())
		{
			return false;
		}
		return Equals((CacheKey2)obj);
	}

	public override int GetHashCode()
	{
		// The hash mixes the same three parts that Equals compares, so equal keys always hash
		// alike.
		return ((source.GetSource().GetHashCode() * 397) ^ value.ComputeHash()) * 397 ^ (int)flags;
	}

	public static bool operator ==(CacheKey2 left, CacheKey2 right)
	{
		// object.Equals deals with null on either side before it calls the override, so comparing
		// null with null gives true.
		return object.Equals(left, right);
	}

	public static bool operator !=(CacheKey2 left, CacheKey2 right)
	{
		return !object.Equals(left, right);
	}
}
