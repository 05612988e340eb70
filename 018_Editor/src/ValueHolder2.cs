/*
 * Wraps a single boxed value type, or null, under type code 24. Writes reject reference types with
 * ArgumentException. Merge takes another wrapper's value type and value into this one, copying
 * fields in place when both hold the same kind of struct.
 */
using System;
using System.Reflection;

/// <summary>
/// Holds a value of a value type.
/// </summary>
internal sealed class ValueHolder2 : ValueWrapper
{
	private const int HolderTypeCode = 24;

	private const int ObjectValueTypeCode = 8;

	private object storedValue;

	public ValueHolder2(object value)
		: base(HolderTypeCode)
	{
		// Null is allowed; any value that is not a value type throws.
		if (value != null && !(value is ValueType))
		{
			throw new ArgumentException();
		}
		storedValue = value;
	}

	/// <summary>
	/// Gets the value.
	/// </summary>
	public object ReadValue()
	{
		return storedValue;
	}

	/// <summary>
	/// Sets the value.
	/// </summary>
	public void WriteValue(object value)
	{
		if (value != null && !(value is ValueType))
		{
			throw new ArgumentException();
		}
		storedValue = value;
	}

	public override object GetValue5()
	{
		return ReadValue();
	}

	public override void SetValue2(object value)
	{
		WriteValue(value);
	}

	private static bool CanCopyFields(Type type)
	{
		// Returns false for generic types in one namespace whose name matches either of two
		// resolved names. Merge then replaces such values instead of copying them field by field.
		if (type.IsGenericType)
		{
			string typeNamespace = type.Namespace;
			if (typeNamespace != null && typeNamespace == StringResolver.bsm(-1069084365))
			{
				string typeName = type.Name;
				if (typeName != null)
				{
					if (typeName == StringResolver.bsm(-1069084466) || typeName == StringResolver.bsm(-1069084455))
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// The value type from other is taken first. Code 8 marks an ObjectValue, whose stored value is
	/// written. For another holder of the same non-primitive, non-enum type, every instance field
	/// is copied into this holder's existing box, which is kept. Anything else replaces the stored
	/// value.
	/// </summary>
	public override ValueWrapper Merge(ValueWrapper other)
	{
		SetValueType(other.GetValueType());
		int typeCode = other.GetTypeCode();
		if (typeCode == ObjectValueTypeCode)
		{
			WriteValue(((ObjectValue)other).GetStoredValue());
		}
		else if (typeCode == HolderTypeCode)
		{
			object source = ((ValueHolder2)other).ReadValue();
			object target = ReadValue();
			if (target != null && source != null)
			{
				Type type = target.GetType();
				if (!type.IsPrimitive && !type.IsEnum && type == source.GetType() && CanCopyFields(type))
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						field.SetValue(target, field.GetValue(source));
					}
					return this;
				}
			}
			WriteValue(source);
		}
		else
		{
			WriteValue(other.GetValue5());
		}
		return this;
	}

	public override ValueWrapper Clone()
	{
		// The copy gets the same stored value and the same value type.
		ValueHolder2 copy = new ValueHolder2(storedValue);
		copy.SetValueType(GetValueType());
		return copy;
	}
}
