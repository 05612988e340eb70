/*
 * Abstract PropertyValue that forwards a type code to its base and makes GetValue5 and SetValue3
 * throw InvalidOperationException unless a subclass overrides them.
 */
using System;

internal abstract class TypedNodeBase : PropertyValue
{
	public TypedNodeBase(int type) : base(type)
	{
	}

	public override object GetValue5()
	{
		throw new InvalidOperationException();
	}

	public override void SetValue3(object value)
	{
		throw new InvalidOperationException();
	}
}
