/*
 * Binds RadioTarget for scripts. It registers one property of its own before the two read-write
 * properties that every target binding here shares, and the static constructor caches the host
 * type.
 */
using System;

internal sealed class RadioTargetBinding : BindingProvider
{
	private static readonly Type targetType;

	static RadioTargetBinding()
	{
		targetType = typeof(RadioTarget);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return targetType;
	}

	public override void RegisterMethods()
	{
		RegisterProperty(StringTable.Get(63406251), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63884533), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63410226), ArgumentKind.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetObjectType()
	{
		return TypeCatalog.ObjectType;
	}
}
