/*
 * Exposes three named properties of CatalogDescriptor to scripts under parent type
 * FieldKindRegistry.ehwt. RegisterFunctions gives all three names the same access flags, and the
 * last two are the pair that most sibling registries also register.
 */
using System;
using System.Text;

internal sealed class DateTypeRegistry : PropertyBindingBase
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

	static DateTypeRegistry()
	{
		componentType = typeof(CatalogDescriptor);
	}

	public override void RegisterFunctions()
	{
		this.Set(StringDecoder2.GetString(1580438103), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580374556), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580917849), (AccessFlags)3);

	}
}
