/*
 * Base for values read and written indirectly, each recording a Type and comparable to another
 * through IsSameAs.
 */
using System;

internal abstract class TypedValue : LocalSlotMarker
{
	private Type valueType;

	public abstract object ReadValue();

	public abstract void WriteValue(object value);

	public abstract bool IsSameAs(TypedValue other);

	public Type GetValueType()
	{
		return valueType;
	}

	public void SetValueType(Type value)
	{
		valueType = value;
	}
}
