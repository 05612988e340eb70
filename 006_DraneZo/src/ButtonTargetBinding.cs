/*
 * Binds ButtonTarget for scripts with only two read-write properties. These are the same two
 * StringTable IDs the other target bindings register, and the type is cached once in the static
 * constructor.
 */
using System;

internal sealed class ButtonTargetBinding : BindingProvider
{
	private static readonly Type targetType;

	static ButtonTargetBinding()
	{
		targetType = typeof(ButtonTarget);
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
