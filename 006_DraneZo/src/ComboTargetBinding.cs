/*
 * Binds ComboTarget for scripts. GetTargetType returns a type cached by the static constructor.
 * RegisterMethods declares six read-write properties: four specific ones, then the two shared with
 * the other target bindings. GetObjectType gives TypeCatalog.ObjectType.
 */
using System;

internal sealed class ComboTargetBinding : BindingProvider
{
	private static readonly Type targetType;

	static ComboTargetBinding()
	{
		targetType = typeof(ComboTarget);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return targetType;
	}

	public override void RegisterMethods()
	{
		RegisterProperty(StringTable.Get(63143708), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63017012), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63935604), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63411408), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63884533), ArgumentKind.ReadWrite);
		RegisterProperty(StringTable.Get(63410226), ArgumentKind.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetObjectType()
	{
		return TypeCatalog.ObjectType;
	}
}
