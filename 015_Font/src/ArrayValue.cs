/*
 * Holds an array reference as a stack entry whose content is the array itself; merging accepts
 * another array entry (kind 0) or an object reference entry (kind 17).
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ArrayValue : StackEntry
{
	private Array elements = null;

	public Array GetElements()
	{
		return elements;
	}

	public void SetElements(Array value)
	{
		elements = value;
	}

	[SpecialName]
	public override object GetContent()
	{
		return GetElements();
	}

	[SpecialName]
	public override void SetContent(object value)
	{
		SetElements((Array)value);
	}

	public override StackEntry Clone()
	{
		ArrayValue copy = new ArrayValue();
		copy.SetElements(elements);
		copy.SetState(GetState());
		return copy;
	}

	public override StackEntry MergeFrom(StackEntry entry)
	{
		SetState(entry.GetState());
		switch (entry.GetKind())
		{
		case 0:
			SetElements(((ArrayValue)(object)entry).GetElements());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		// The kind 17 value is cast to Array, so a non-array object throws InvalidCastException,
		// while null passes through.
		case 17:
			SetElements((Array)((ObjectReferenceValue)(object)entry).GetValue());
			break;
		}
		return this;
	}
}
