/*
 * Exposes one element of an array, addressed by an index vector with one entry per dimension, as a
 * typed value node of kind 11. Reads and writes go straight through Array.GetValue and
 * Array.SetValue on the held array. Clone and CopyFrom copy the array and index references, not
 * the element, so every copy addresses the same storage and shares the same int[] instance.
 */
using System;

internal sealed class ArrayElementReference2 : TypedValueNode
{
	private Array _valueObj;

	private int[] _indexes;

	public ArrayElementReference2()
        : base(11)
	{
	}

	public Array GetElements()
	{
		return _valueObj;
	}

	/// <param name="val"></param>
	public void SetElements(Array val)
	{
		_valueObj = val;
	}

	public int[] GetIndices()
	{
		return _indexes;
	}

	/// <param name="indexes"></param>
	public void SetIndices(int[] indexes)
	{
		_indexes = indexes;
	}

	public override object GetValue4()
	{
        // Array.GetValue(int[]) needs exactly one index per dimension of the array. A length
        // mismatch or an out-of-range index throws from the framework.
        return GetElements().GetValue(GetIndices());
	}

	/// <param name="val"></param>
	public override void SetValue2(object val)
	{
        GetElements().SetValue(val, GetIndices());
	}

	public override PropertyValue Clone()
	{
		ArrayElementReference2 prop = new ArrayElementReference2();
        prop.SetElements(GetElements());
        prop.SetIndices(GetIndices());
		prop.SetValueType(GetValueType());
		prop.jys(jyr());
		return prop;
	}

	/// <param name="prop"></param>
	/// <returns></returns>
	public override PropertyValue CopyFrom(PropertyValue prop)
	{
		// jys is applied before the kind check, so it has already run when a node of another kind
		// makes this method throw.
		jys(prop.jyr());
		if (prop.jyq() == 11)
		{
			ArrayElementReference2 valueObjProp = (ArrayElementReference2)prop;
            SetElements(valueObjProp.GetElements());
            SetIndices(valueObjProp.GetIndices());
			SetValueType(valueObjProp.GetValueType());
		}
		else
		{
			throw new System.ArgumentOutOfRangeException();
		}
		return this;
	}

	/// <param name="prop"></param>
	/// <returns></returns>
	public override bool MatchesNode(TypedValueNode prop)
	{
		ArrayElementReference2 valueObjProp = (ArrayElementReference2)prop;
        // Two nodes match only when they hold the same array instance (a reference comparison) and
        // equal index vectors. The cast throws if prop is another node type.
        return (GetElements() == valueObjProp.GetElements() && ArrayHelper.ArraysEqual(GetIndices(), valueObjProp.GetIndices()));
	}
}
