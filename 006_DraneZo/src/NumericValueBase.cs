/// <summary>
/// Stores a as Target, passes b to the base, and ignores both Apply overloads.
/// </summary>
internal abstract class NumericValueBase : ScriptValue, IHandlerContract
{
	public NumericValueBase(object a, ScriptValue b)
		: base(b)
	{
		Target = a;
	}

	public override void Apply(ConfigurableBase a)
	{
	}

	public override void Apply(string a, BoundValue b)
	{
	}
}
