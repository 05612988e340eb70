using System;

/// <summary>
/// Registers six method names for the ull type under the namespace type from FunctionRegistry.ebgj;
/// the static constructor stores that Type in arvy for BoundType.
/// </summary>
internal sealed class PassThroughFunctionLibrary: TypeRegistrationBase
{
	static PassThroughFunctionLibrary()
	{
		arvy = typeof (ull);
	}

	public override void RegisterFunctions()
	{
		this.eyvu(StringTable.xmn(-74654705), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-75355244), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-75343870), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-75355198), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-74710698), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-75355184), RegistrationKind.Method);
	}

	public override System.Type BoundType
	{
		get
		{
			return arvy;
		}
	}

	protected override System.Type NamespaceType
	{
		get
		{
			return FunctionRegistry.ebgj;
		}
	}

	protected override ScriptValue InvokeFunction(System.String name, ScriptValue target, ScriptValue[] args)
	{
		// Adds no name matching of its own; every call goes unchanged to the base dispatcher.
		return base.InvokeFunction(name, target, args);
	}
}
