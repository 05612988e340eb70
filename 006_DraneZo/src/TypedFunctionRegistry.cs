using System;

/// <summary>
/// Registers seven method names for the mca type, which the static constructor stores in arpf. It
/// does not override InvokeFunction, so calls are handled by the base class.
/// </summary>
internal sealed class TypedFunctionRegistry: TypeRegistrationBase
{
	static TypedFunctionRegistry()
	{
		arpf = typeof (mca);
	}

	public override void RegisterFunctions()
	{
		this.eyvu(StringTable.xmn(-74897141), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-75355198), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-74710698), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-75355184), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-74893331), RegistrationKind.Method);
		// These two keys are the same ones SvgElementMap uses for its X and Y properties.
		this.eyvu(StringTable.xmn(-74897088), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-74897035), RegistrationKind.Method);
	}

	public override System.Type BoundType
	{
		get
		{
			return arpf;
		}
	}

	protected override System.Type NamespaceType
	{
		get
		{
			return FunctionRegistry.ebgj;
		}
	}
}
