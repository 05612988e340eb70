/*
 * Exposes three named properties of TypeNameProvider to scripts, with FieldKindRegistry.ehwt as
 * parent type. RegisterFunctions sets each name with the same access flags. Unlike the other
 * registries here, it does not register the shared two-name pair.
 */
using System;
using System.Text;

internal sealed class FkgTypeRegistry : PropertyBindingBase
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

	static FkgTypeRegistry()
	{
		componentType = typeof(TypeNameProvider);
	}

	public override void RegisterFunctions()
	{
		this.Set(StringDecoder2.GetString(1580918755), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580918770), (AccessFlags)3);


		this.Set(StringDecoder2.GetString(1580918659), (AccessFlags)3);

	}
}
