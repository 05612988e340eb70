/*
 * Abstract integer-valued base that adds a settable Type slot and leaves getting, setting and
 * copying an object value to subclasses.
 */
using System;

internal abstract class ConverterBase2 : IntegerValueBase
{
	private Type valueType;
	public abstract object GetValue2();
	public abstract void SetValue2(object value);
	public abstract bool AssignFrom(ConverterBase2 other);

	public ConverterBase2(int value)
		: base(value)
	{
	}
	public Type GetValueType()
	{
		return valueType;
	}
	public void SetValueType(Type value)
	{
		valueType = value;
	}
}
