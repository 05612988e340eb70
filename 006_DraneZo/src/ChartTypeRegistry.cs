/*
 * Exposes two named properties of BasicDefaults to scripts. ComponentType reports BasicDefaults as
 * the bound type, and ParentType points at FieldKindRegistry.ehwt. RegisterFunctions sets both
 * names with the same access flags.
 */
using System;
using System.Text;

internal sealed class ChartTypeRegistry : PropertyBindingBase
{
	private static readonly Type componentType;

	[System.Runtime.CompilerServices.SpecialName]
	public override Type ComponentType()
	{
		return componentType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type ParentType()
	{
		return FieldKindRegistry.ehwt;
	}

	static ChartTypeRegistry()
	{
		componentType = typeof(BasicDefaults);
	}

	public override void RegisterFunctions()
	{
		this.Set(StringDecoder2.GetString(1580374556), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580917849), (AccessFlags)3);

	}
}
