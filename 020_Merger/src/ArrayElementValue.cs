/*
 * Stands for one element of an array, addressed by an array reference plus an index vector, and
 * reads or writes it in place through Array.GetValue and Array.SetValue. Clone and CopyFrom copy
 * only references, so a copy points at the same array and the same index array.
 */
using System;

internal sealed class ArrayElementValue : TypedValueBase
{
	private Array _destinationArray;

	private int[] _destinationIndices;

	public Array GetArray()
	{
		return _destinationArray;
	}

	public void SetArray(Array value)
	{
		_destinationArray = value;
	}

	public int[] GetIndices()
	{
		return _destinationIndices;
	}

	public void SetIndices(int[] value)
	{
		_destinationIndices = value;
	}

	/// <summary>
	/// The index array needs one entry per array dimension; for a rank-2 array it holds two
	/// indices, such as {1, 0}.
	/// </summary>
	public override object GetValue2()
	{
		return GetArray().GetValue(GetIndices());
	}

	public override void SetValue2(object value)
	{
		GetArray().SetValue(value, GetIndices());
	}

	public override ValueBase Clone()
	{
		ArrayElementValue copy = new ArrayElementValue();
		copy.SetArray(GetArray());
		copy.SetIndices(GetIndices());
		copy.SetValueType2(GetValueType2());
		copy.SetValueType(GetValueType());
		return copy;
	}

	/// <summary>
	/// Kind 2 identifies this class; CopyFrom checks it before casting.
	/// </summary>
	public override int GetKind()
	{
		return 2;
	}

	public override ValueBase CopyFrom(ValueBase source)
	{
		SetValueType(source.GetValueType());
		int num = source.GetKind();
		if (num == 2)
		{
			ArrayElementValue other = (ArrayElementValue)source;
			SetArray(other.GetArray());
			SetIndices(other.GetIndices());
			SetValueType2(other.GetValueType2());
		}
		else
		{
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}

	/// <summary>
	/// Two elements match only when they refer to the very same array instance and have equal index
	/// vectors.
	/// </summary>
	public override bool MatchesOther(TypedValueBase other)
	{
		ArrayElementValue otherValue = (ArrayElementValue)other;
		if (GetArray() == otherValue.GetArray())
		{
			return ArrayHelper.ArraysEqual(GetIndices(), otherValue.GetIndices());
		}
		return false;
	}
}
