/*
 * A ValueBase2 that holds a nullable string and passes 10 to the base constructor. The untyped
 * getter and setter forward to GetValue and SetValue. The copy method takes jgf from the source,
 * then copies its string from a kind-7 AngleOption or a kind-10 StringValueWrapper. The clone
 * method copies both the string and the jgf value.
 */
using System;


#nullable enable
internal sealed class StringValueWrapper : ValueBase2
{
	private string? stringValue;

	public StringValueWrapper()
		: base(10)
	{
	}

	public string? GetValue()
	{
		return stringValue;
	}

	public void SetValue(string? value)
	{
		stringValue = value;
	}

	public override object? __ne0358be70876e8731340057a()
	{
		return GetValue();
	}

	public override void __ne0358be70876e8731340057a(object? value)
	{
		// The cast throws InvalidCastException for any non-null value that is not a string, and
		// null passes through.
		SetValue((string?)value);
	}

	public override ValueBase2 __ne0358be70876e8731340057a(ValueBase2 data)
	{
		dgb(data.jgf());
		switch (data.dgb())
		{
		case 7:
			SetValue((string?)((AngleOption)data).gyv());
			break;
		case 10:
			SetValue(((StringValueWrapper)data).GetValue());
			break;
		// Source kinds other than 7 and 10 throw, after dgb has already been called with the
		// source's jgf value.
		default:
			throw new ArgumentOutOfRangeException();
		}

		return this;
	}

	public override ValueBase2 __nf320694f1c4e44f1868f13d2()
	{
		StringValueWrapper obj = new StringValueWrapper();
		obj.SetValue(stringValue);
		obj.dgb(jgf());
		return obj;
	}
}
