/*
 * Binds LinkedPropertyObject with five read-write properties named through the string table. The
 * first name is shared with ForwardingMetadata and GradientMetadata, and the last two with every
 * BindingBase metadata class here. The target type comes from the static constructor, and the
 * helper type is ObjectType2.BaseType.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class LinkedPropertyMetadata : BindingBase
{
	static LinkedPropertyMetadata()
	{
		targetType = typeof(LinkedPropertyObject);
	}

	public sealed override void RegisterEntries()
	{
		RegisterProperty(StringTable.Get(408241880), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408231815), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408645742), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408660007), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408112026), PropertyFlags.ReadWrite);
	}

	[SpecialName]
	public sealed override Type GetTargetType()
	{
		return targetType;
	}

	[SpecialName]
	protected sealed override Type GetHelperType()
	{
		return ObjectType2.BaseType;
	}
}
