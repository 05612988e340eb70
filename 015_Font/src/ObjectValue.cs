/*
 * Holds a boxed value-type payload, or null, as a stack entry of kind 10; the constructor and the
 * setter both reject reference-type objects. When merging from another kind 10 entry whose payload
 * has the same non-primitive, non-enum type, fields are copied into the existing box, so holders
 * of that box see the change; otherwise the payload is replaced.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

internal sealed class ObjectValue : StackEntry
{
	private object payload = null;

	public ObjectValue(object value)
		: base((byte)10)
	{
		if (value != null && !(value is ValueType))
		{
			throw new ArgumentException();
		}
		payload = value;
	}

	public object GetPayload()
	{
		return payload;
	}

	public void SetPayload(object value)
	{
		if (value != null && !(value is ValueType))
		{
			throw new ArgumentException();
		}
		payload = value;
	}

	[SpecialName]
	public override object GetContent()
	{
		return GetPayload();
	}

	[SpecialName]
	public override void SetContent(object value)
	{
		SetPayload(value);
	}

	private static bool AllowsFieldCopy(Type type)
	{
		// Two generic types from one namespace, named by encoded strings, are excluded, so for
		// them the payload is replaced instead of copied field by field.
		if (type.IsGenericType && type.Namespace == StringDecoder.GetString(1905224073))
		{
			string name = type.Name;
			if (name == StringDecoder.GetString(1905224090) || name == StringDecoder.GetString(1905224103))
			{
				return false;
			}
		}
		return true;
	}

	public override StackEntry MergeFrom(StackEntry entry)
	{
		SetState(entry.GetState());
		switch (entry.GetKind())
		{
		case 10:
		{
			object other = ((ObjectValue)(object)entry).GetPayload();
			object current = GetPayload();
			if (current != null && other != null)
			{
				Type type;
				if (!(type = current.GetType()).IsPrimitive && !type.IsEnum && (object)type == other.GetType() && AllowsFieldCopy(type))
				{
					FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					foreach (FieldInfo fieldInfo in fields)
					{
						// Writes into the box held by current, which changes the boxed value in
						// place rather than swapping the reference.
						fieldInfo.SetValue(current, fieldInfo.GetValue(other));
					}
				}
				else
				{
					SetPayload(other);
				}
			}
			else
			{
				SetPayload(other);
			}
			break;
		}
		case 17:
			SetPayload(((ObjectReferenceValue)(object)entry).GetValue());
			break;
		default:
			// Other kinds go through GetContent, and SetPayload throws if that yields a
			// reference-type object.
			SetPayload(entry.GetContent());
			break;
		}
		return this;
	}

	public override StackEntry Clone()
	{
		ObjectValue copy = new ObjectValue(payload);
		copy.SetState(GetState());
		return copy;
	}
}
