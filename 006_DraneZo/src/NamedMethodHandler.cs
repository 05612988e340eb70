/// <summary>
/// Installs one callable under the name given at construction. Calling it from script ignores all
/// arguments and returns dhov's value.
/// </summary>
internal sealed class NamedMethodHandler : nsb
{
	public NamedMethodHandler(string name)
	{
		this.elementName = name;
	}

	public override void RegisterMethods()
	{
		// Keys the aaf entry by the constructor's name and binds DispatchCall as its handler
		// through kr.
		base.dhou()[this.ElementName()] = new aaf((htf)base.dhou(), this.ElementName(), base.dhou().cafr().dozx(), new kr(this.DispatchCall));
	}

	protected ScriptValue DispatchCall(string name, ScriptValue target, ScriptValue[] arguments)
	{
		return this.dhov();
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return this.elementName;
	}

	private string elementName;
}
