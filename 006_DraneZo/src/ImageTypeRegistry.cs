/*
 * Exposes four named properties of ArrowShape to scripts under parent type FieldKindRegistry.ehwt.
 * RegisterFunctions sets two names specific to this type, then the two names every other registry
 * except FkgTypeRegistry sets, all with the same flags.
 */
using System;
using System.Text;

internal sealed class ImageTypeRegistry : PropertyBindingBase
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

	static ImageTypeRegistry()
	{
		componentType = typeof(ArrowShape);
	}

	public override void RegisterFunctions()
	{
		this.Set(StringDecoder2.GetString(1580918180), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580389822), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580374556), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580917849), (AccessFlags)3);

	}
}
