/*
 * Binds FontObject by registering seven read-write properties named through the string table. The
 * static constructor stores the target type, and the helper type is ObjectType2.BaseType.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class FontMetadata : BindingBase
{
	static FontMetadata()
	{
		targetType = typeof(FontObject);
	}

	public sealed override void RegisterEntries()
	{
		RegisterProperty(StringTable.Get(408123736), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408891144), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408716309), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408123755), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408660007), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408112026), PropertyFlags.ReadWrite);
		// Unlike the other metadata classes here, one more property comes after the shared pair of
		// names.
		RegisterProperty(StringTable.Get(408123782), PropertyFlags.ReadWrite);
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
