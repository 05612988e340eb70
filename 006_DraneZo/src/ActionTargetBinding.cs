/*
 * Binds the ActionTarget host type for scripts. The static constructor caches the type that
 * GetTargetType returns, and RegisterMethods declares seven read-write properties named by
 * StringTable entries. GetObjectType reports TypeCatalog.ObjectType.
 */
using System;

internal sealed class ActionTargetBinding : BindingProvider
{
	private static readonly Type targetType;

	static ActionTargetBinding()
	{
		targetType = typeof(ActionTarget);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return targetType;
	}

	public override void RegisterMethods()
	{
		RegisterProperty(StringTable.Get(63407718), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63680463), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63447487), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63407729), ArgumentKind.ReadWrite);
		// IDs 63884533 and 63410226 are also registered by every other target binding in this set.
		RegisterProperty(StringTable.Get(63884533), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63410226), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63407684), ArgumentKind.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetObjectType()
	{
		return TypeCatalog.ObjectType;
	}
}
