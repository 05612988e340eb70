/*
 * Exposes five named properties of SchemaDescriptor to scripts under parent type
 * FieldKindRegistry.ehwt. RegisterFunctions sets three names specific to this type, then the
 * shared pair that most sibling registries also register, all with the same access flags.
 */
using System;
using System.Text;

internal sealed class SymbolTypeProvider : PropertyBindingBase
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

	static SymbolTypeProvider()
	{
		componentType = typeof(SchemaDescriptor);
	}

	public override void RegisterFunctions()
	{
		this.Set(StringDecoder2.GetString(1580922456), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580922475), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580922488), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580374556), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580917849), (AccessFlags)3);

	}
}
