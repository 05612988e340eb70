/*
 * Registers thirteen StringTable names as constants and reports din as the value type and
 * FunctionRegistry.ebgj as the base type.
 */
using System;
using Aspose.Html.Dom.Svg;


internal sealed partial class ValueTypeRegistry : TypeRegistrationBase
{
	static ValueTypeRegistry()
	{
		// Runs once before the type is first used, so edpk is set before GetValueType can read it.
		edpk = typeof(din);
	}

	public override void RegisterConstants()
	{
		// Each name is registered with RegistrationKind.Constant, in the order listed.
		this.eyvu(StringTable.xmn(-75356180), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-75356332), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-75356294), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-74966718), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-75356318), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-75356521), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-74891450), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-75356543), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-74875745), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-75356496), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-74710698), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-75355184), RegistrationKind.Constant);
		this.eyvu(StringTable.xmn(-74582029), RegistrationKind.Constant);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetValueType()
	{
		return edpk;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBaseType()
	{
		// The base type comes from a shared FunctionRegistry field rather than from this class.
		return FunctionRegistry.ebgj;
	}
}
