/*
 * Binds ShortObject with only the two read-write properties shared by the BindingBase metadata
 * classes here. It returns the type stored by the static constructor as its target and
 * ObjectType2.BaseType as its helper.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class ShortMetadata : BindingBase
{
	static ShortMetadata()
	{
		targetType = typeof(ShortObject);
	}

	public sealed override void RegisterEntries()
	{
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
