/*
 * Binds SignatureTarget for scripts with only the two read-write properties that every target
 * binding here registers. It returns TypeCatalog.ObjectType as its object type.
 */
using System;

internal sealed class SignatureTargetBinding : BindingProvider
{
	private static readonly Type targetType;

	static SignatureTargetBinding()
	{
		targetType = typeof(SignatureTarget);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return targetType;
	}

	public override void RegisterMethods()
	{
		RegisterProperty(StringTable.Get(63884533), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63410226), ArgumentKind.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetObjectType()
	{
		return TypeCatalog.ObjectType;
	}
}
