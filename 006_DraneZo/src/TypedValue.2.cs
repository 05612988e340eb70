/*
 * Wraps a single object value whose equality and hash code depend only on that value, and resolves
 * the concrete type to use for a target.
 */
using System;
using System.Collections;

internal sealed class TypedValue : ArgumentNode, IValueHolder6, IEquatable<TypedValue>
{
	private object value;

	private Type valueType;

	public object GetValue()
	{
		return value;
	}

	private void SetValue(object value)
	{
		this.value = value;
	}

	internal Type GetValueType()
	{
		return valueType;
	}

	internal void SetValueType(Type value)
	{
		valueType = value;
	}

	private bool TryAssign(Value2 source, Value2 target)
	{
		// Returns true only after assigning through the holder for a compatible source; otherwise
		// nothing is assigned.
		if (IsCompatible(source))
		{
			GetHolder(source).Assign(target);
			return true;
		}
		return false;
	}

	public override object GetObjectValue()
	{
		return GetValue();
	}

	internal static Type ResolveType(object target, Type type)
	{
		// A missing type or object falls back to the target's runtime type, a Nullable type
		// unwraps to its underlying type (int? gives int), and any other type is returned as is.
		if ((object)type == null || type == typeof(object))
		{
			return target.GetType();
		}
		Type underlyingType = Nullable.GetUnderlyingType(type);
		if ((object)underlyingType != null)
		{
			return underlyingType;
		}
		return type;
	}

	internal override ulong GetByteCount(ulong visitedHashCode)
	{
		// Collection values report a byte count of zero instead of the base count.
		if (GetValue() is ICollection)
		{
			return 0uL;
		}
		return base.GetByteCount(visitedHashCode);
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as TypedValue);
	}

	public override bool Equals(Value2 other)
	{
		return Equals((object)other as TypedValue);
	}

	public bool Equals(TypedValue obj)
	{
		if ((object)obj == null)
		{
			return false;
		}
		if ((object)this == (object)obj)
		{
			return true;
		}
		// Two wrappers are equal when their values are equal by object.Equals, which also treats
		// two nulls as equal; GetHashCode uses 0 for null to match.
		return object.Equals(GetValue(), obj.GetValue());
	}

	public override int GetHashCode()
	{
		return GetValue()?.GetHashCode() ?? 0;
	}
}
