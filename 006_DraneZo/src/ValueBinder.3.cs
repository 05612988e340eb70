/*
 * Reads one named argument from an indexed target, converts it to a typed value and stores it on
 * that target's own target object.
 */
using System;

[Serializable]
internal sealed class ValueBinder : ValueHandlerBase
{
	private bool initialized;

	public ValueBinder()
	{
		if (!initialized)
		{
			Initialize();
			initialized = true ;
		}
	}

	public override string GetName()
	{
		return StringTable.Get( 516525417) ;
	}

	private void Initialize()
	{
		this.ParameterTypes = new Type[]{typeof(NullableMarker)};
	}

	public override bool Apply(IIndexedTarget a)
	{
		TypedValue val = ValueConverter.Convert(a.GetArguments().GetValue(StringTable.Get(516314181)));
		a.GetTarget( ).SetValue(val);
		// Returns true whatever value the conversion produced.
		return true;
	}
}
