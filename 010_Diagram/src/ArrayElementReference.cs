/*
 * Stands for one slot of an Array, fixed by an Array and a long index. Reads and writes go
 * straight through Array.GetValue and Array.SetValue, and copies keep the same Array object, so
 * they point at the same slot.
 */
using System;

internal sealed class ArrayElementReference : TypedValueNode
{
	private Array array;
	
	private long index;
	
	public ArrayElementReference() : base(24)
	{
	}
	
	public Array GetArray()
	{
		return this.array;
	}
	
	public void SetArray(Array value)
	{
		this.array = value;
	}
	
	public long GetIndex()
	{
		return this.index;
	}
	
	public void SetIndex(long value)
	{
		this.index = value;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override object GetValue4()
	{
		return array.GetValue(index);
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValue2(object value)
	{
		array.SetValue(value, index);
	}
	
	/// <summary>
	/// jys is applied before the type check. Any node whose jyq is not 24 therefore throws
	/// ArgumentOutOfRangeException after this node has already been partly changed.
	/// </summary>
	public override PropertyValue CopyFrom(PropertyValue value)
	{
		this.jys(value.jyr());
		if (value.jyq() == 24)
		{
			ArrayElementReference other = (ArrayElementReference) value;
			this.SetArray(other.GetArray());
			this.SetIndex(other.GetIndex());
			this.SetValueType(other.GetValueType());
		}
		else
		{
			throw new System.ArgumentOutOfRangeException();
		}
		return this;
	}
	
	public override PropertyValue Clone()
	{
		ArrayElementReference copy = new ArrayElementReference();
		copy.SetArray(this.array);
		copy.SetIndex(this.index);
		copy.SetValueType(this.GetValueType());
		copy.jys(this.jyr());
		return copy;
	}
	
	/// <summary>
	/// Two references match when their indexes are equal and they hold the very same Array
	/// instance; element contents are not compared. A node of another type fails the cast.
	/// </summary>
	public override bool MatchesNode(TypedValueNode node)
	{
		ArrayElementReference other = (ArrayElementReference) node;
		return this.GetIndex() == other.GetIndex() && this.GetArray() == other.GetArray();
	}
}
