/*
 * Models one array element as a TypedValue, addressed by an array reference and a full index
 * vector. Reads and writes go straight to that element, so entries that share the array and
 * indices alias the same storage. Clone and MergeFrom copy the array reference and the index
 * vector, not the element's value.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ArrayIndexValue : TypedValue
{
	private Array items = null;

	private int[] indices = null;

	public Array GetItems()
	{
		return items;
	}

	public void SetItems(Array value)
	{
		items = value;
	}

	public int[] GetIndices()
	{
		return indices;
	}

	public void SetIndices(int[] value)
	{
		indices = value;
	}

	[SpecialName]
	public override object ReadValue()
	{
		Array array = GetItems();
		// GetValue with an int[] takes one index per dimension, so the length of indices must
		// match the array's rank; a null array throws here.
		return array.GetValue(GetIndices());
	}

	[SpecialName]
	public override void WriteValue(object value)
	{
		Array array = GetItems();
		array.SetValue(value, GetIndices());
	}

	public override StackEntry Clone()
	{
		ArrayIndexValue copy = new ArrayIndexValue();
		copy.SetItems(GetItems());
		copy.SetIndices(GetIndices());
		copy.SetValueType(GetValueType());
		copy.SetState(GetState());
		return copy;
	}

	public override StackEntry MergeFrom(StackEntry entry)
	{
		SetState(entry.GetState());
		// Only kind 1 entries can be merged; any other kind throws, but the state has already been
		// copied by then.
		if (entry.GetKind() == 1)
		{
			ArrayIndexValue other = (ArrayIndexValue)(object)entry;
			SetItems(other.GetItems());
			SetIndices(other.GetIndices());
			SetValueType(other.GetValueType());
		}
		else
		{
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}

	public override bool IsSameAs(TypedValue value)
	{
		ArrayIndexValue other = (ArrayIndexValue)(object)value;
		// Counts as the same slot only when both refer to the identical array object and
		// ArrayComparer.AreEqual accepts the two index vectors; the cast above throws for any
		// other TypedValue subclass.
		return (object)GetItems() == other.GetItems() && ArrayComparer.AreEqual(GetIndices(), other.GetIndices());
	}
}
