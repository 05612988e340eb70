/*
 * Exposes one element of a System.Array, addressed by an index vector, as a readable and writable
 * property value: ReadValue and WriteValue pass the stored indices to Array.GetValue and
 * Array.SetValue. Clone and CopyFrom carry the array, the indices and the inherited state across,
 * and equality needs the very same array instance.
 */
using System;
using System.Runtime.CompilerServices;
sealed class ArrayReference : PropertyReference {
	private Array array;
	private int[] indices;


	/// <summary>
	/// Passes 11 to the base; CopyFrom accepts only sources whose byl() returns 11.
	/// </summary>
	public ArrayReference() : base(11)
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


	public int[] GetIndices()
	{
		return this.indices;
	}


	public void SetIndices(int[] value)
	{
		this.indices = value;
	}


	[SpecialName]
	public override object ReadValue()
	{
		return this.GetArray().GetValue(this.GetIndices());
	}


	[SpecialName]
	public override void WriteValue(object value)
	{
		this.GetArray().SetValue(value, this.GetIndices());
	}


	public override ValueBase Clone()
	{
		ArrayReference copy;
        copy = new ArrayReference();
		copy.SetArray(this.GetArray());
		// The cast makes no copy, so the clone shares both the array and the indices array with
		// this instance.
		copy.SetIndices((int[])this.GetIndices());
		copy.bxc(this.bxc());
		copy.byl(this.mzk());
		return copy;
	}


	public override ValueBase CopyFrom(ValueBase source)
	{
		this.byl(source.mzk());
		if (source.byl() != 11)
		{
			throw new ArgumentOutOfRangeException();
		}
		ArrayReference other = (ArrayReference)source;
		this.SetArray(other.GetArray());
		this.SetIndices(other.GetIndices());
		this.bxc(other.bxc());
		return this;
	}


	public override bool EqualsOther(PropertyReference reference)
	{
		ArrayReference other = (ArrayReference)reference;
		return object.ReferenceEquals(this.GetArray(), other.GetArray()) && ArrayEquality.ArraysEqual(this.GetIndices(), other.GetIndices());
	}
}
