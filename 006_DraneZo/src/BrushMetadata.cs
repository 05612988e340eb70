/*
 * Binds BrushObject with three read-write properties named through the string table. The target
 * type is stored by the static constructor, and the helper type is ObjectType2.BaseType.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class BrushMetadata : BindingBase
{
	static BrushMetadata()
	{
		targetType = typeof(BrushObject);
	}

	public sealed override void RegisterEntries()
	{
		// The two names that follow are the pair shared by every BindingBase metadata class here.
		RegisterProperty(StringTable.Get(408936978), PropertyFlags.ReadWrite);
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
