using System;

internal sealed partial class ColorProfileRegistry : TypeRegistrationBase
{
	static ColorProfileRegistry()
	{
		ColorType = typeof(ColorProfile);
	}

	public override void RegisterFunctions()
	{
		// The last two names are the same ones StyleAttributeRegistry registers.
		this.eyvu(StringTable.xmn(-75310432), RegistrationKind.ReadWrite);
		this.eyvu(StringTable.xmn(-74626393), RegistrationKind.ReadWrite);
		this.eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
		this.eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
	}

	public override Type GetObjectType()
	{
		return ColorProfileRegistry.ColorType;
	}

	protected override Type GetClassType()
	{
		return FunctionRegistry.ebgj;
	}
}
