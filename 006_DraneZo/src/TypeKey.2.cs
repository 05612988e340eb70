/*
 * Lookup key made from a single target type. Hashing, equality and the string key all depend only
 * on that type, so two keys for the same type match. The fixed tag 6 goes both to the base and
 * into the hash.
 */
using System;

/// <summary>
/// Lookup key identified by a target type.
/// </summary>
internal sealed class TypeKey : Converter4
{
	public readonly Type targetType;

	public TypeKey(Type targetType) : base(6)
	{
		this.targetType = targetType;
	}

	public override ElementList3<object> __n5c0a8096efc4b7ac23ffea8b()
	{
		object[] values = new object[1];
		values[0] = targetType;
		return new ElementList3<object>(values);
	}

	public override string __n47adfeac4d6adc477d076756()
	{
		return StringTable5.Lookup(-843911084);
	}

	public override int GetHashCode()
	{
		object[] values = new object[1];
		values[0] = targetType;
		// The hash comes from the tag 6 plus a one-element array holding the type.
		return BaseConverter.aghh(6, values);
	}

	public override bool Equals(object obj)
	{
		if (ReferenceEquals(this, obj))
		{
			return true;
		}
		TypeKey other = obj as TypeKey;
		if (other == null)
		{
			return false;
		}
		// Keys of a different class, and null, never match; otherwise the two target types are
		// compared.
		return ReflectionHelper2.IsEqualValue<object>(targetType, other.targetType);
	}

	public override string GetKey()
	{
		object[] values = new object[1];
		values[0] = targetType;
		// The text key combines the same looked-up name string with the target type.
		return BaseConverter.aghg(StringTable5.Lookup(-843911084), values);
	}
}
