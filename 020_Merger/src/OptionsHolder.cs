/*
 * Holds a single ValueBase reference under kind 19; Clone and CopyFrom share that reference and
 * the value type rather than copying the held value, and CopyFrom throws for a source of any other
 * kind.
 */
using System;

sealed class OptionsHolder : CopyableBase
{
	ValueBase options;
	
	public ValueBase  Options()
	{
		return options;
	}
	
	public void  Options(ValueBase  value)
	{
		options = value;
	}
	
	public override int GetKind()
	{
		return 19;
	}
	
	public override ValueBase CopyFrom(ValueBase source)
	{
		SetValueType(source.GetValueType());
		var kind = source.GetKind();
		if (kind == 19)
		{
			Options(((OptionsHolder)(object)source).Options());
		}
		else
		{
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
	
	public override ValueBase Clone()
	{
		var copy = new OptionsHolder();
		copy.Options(Options());
		copy.SetValueType(GetValueType());
		return copy;
	}
}
