/*
 * Exposes four named properties of TextElement3 to scripts under parent type
 * FieldKindRegistry.ehwt. RegisterFunctions sets two names of its own, then the shared two-name
 * pair, all with the same access flags.
 */
using System;
using System.Text;

internal sealed class ShapeTypeRegistry : PropertyBindingBase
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

	static ShapeTypeRegistry()
	{
		componentType = typeof(TextElement3);
	}

	public override void RegisterFunctions()
	{
		this.Set(StringDecoder2.GetString(1580922876), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1581143005), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580374556), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580917849), (AccessFlags)3);

	}
}
