/*
 * Binds CheckBoxTarget for scripts. GetTargetType returns the cached type, and RegisterMethods
 * adds one property of its own ahead of the two read-write properties that every target binding
 * here shares.
 */
using System;

internal sealed class CheckBoxTargetBinding : BindingProvider
{
	private static readonly Type targetType;

	static CheckBoxTargetBinding()
	{
		targetType = typeof(CheckBoxTarget);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return targetType;
	}

	public override void RegisterMethods()
	{
		RegisterProperty(StringTable.Get(63943338), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63884533), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63410226), ArgumentKind.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetObjectType()
	{
		return TypeCatalog.ObjectType;
	}
}
