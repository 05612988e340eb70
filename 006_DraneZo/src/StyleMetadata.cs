/*
 * Binds StyleObject with three read-write properties: one of its own, then the pair shared by the
 * BindingBase metadata classes here. The static constructor supplies the target type, and the
 * helper type is ObjectType2.BaseType.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class StyleMetadata : BindingBase
{
	static StyleMetadata()
	{
		targetType = typeof(StyleObject);
	}

	public sealed override void RegisterEntries()
	{
		RegisterProperty(StringTable.Get(408908666), PropertyFlags.ReadWrite);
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
