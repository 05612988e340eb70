/*
 * Wraps one element of a System.Array as a value. The array plus an index vector select the slot,
 * and GetValueObject/SetValueObject read and write through it, so writes land in the shared array
 * rather than in the wrapper. Clone and CopyFrom copy the array reference and the same index
 * array, so the copy addresses the same slot.
 */
using System;

internal sealed class ArrayValue : EquatableValue
{
	public System.Array Array()
	{
		ArrayValue @this = this;
		return @this.array;
	}

	public void SetArray(System.Array value)
	{
		this.array = value;
	}

	public int[] Indices()
	{
		ArrayValue @this = this;
		int[] result;
		for (;;)
		{
			result = @this.indices;
			break;
		}
		return result;
	}

	public void SetIndices(int[] value)
	{
		this.indices = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override object GetValueObject()
	{
		System.Array values = this.Array();
		return values.GetValue(this.Indices());
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValueObject(object value)
	{
		System.Array values = this.Array();
		values.SetValue(value, this.Indices());
	}

	public override CloneableValue Clone()
	{
		ArrayValue arrayValue = new ArrayValue();
		arrayValue.SetArray(this.Array());
		arrayValue.SetIndices(this.Indices());
		arrayValue.adqx(this.adqw());
		arrayValue.adow(base.adov());
		return arrayValue;
	}

	/// <summary>
	/// Accepts only sources whose adou code is 11; any other code throws
	/// ArgumentOutOfRangeException, but only after adow has already been applied from the source.
	/// </summary>
	public override CloneableValue CopyFrom(CloneableValue source)
	{
		base.adow(source.adov());
		bool flag = source.adou() == 11;
		if (flag)
		{
			ArrayValue arrayValue = (ArrayValue)source;
			this.SetArray(arrayValue.Array());
			this.SetIndices(arrayValue.Indices());
			this.adqx(arrayValue.adqw());
		}
		else
		{
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}

	/// <summary>
	/// Equal only when both wrap the very same array object (reference identity) and
	/// ArrayComparer.adlr accepts the two index arrays. A source that is not an ArrayValue fails
	/// the cast.
	/// </summary>
	public override bool IsEqualTo(EquatableValue source)
	{
		ArrayValue arrayValue = (ArrayValue)source;
		return (object)this.Array() == (object)arrayValue.Array() && ArrayComparer.adlr(this.Indices(), arrayValue.Indices());
	}

	private System.Array array;

	private int[] indices;
}
