/*
 * Binds GradientObject by registering six read-write properties named through the string table.
 * The static constructor stores the target type, and the helper type is ObjectType2.BaseType.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class GradientMetadata : BindingBase
{
	static GradientMetadata()
	{
		targetType = typeof(GradientObject);
	}

	public sealed override void RegisterEntries()
	{
		RegisterProperty(StringTable.Get(408366735), PropertyFlags.ReadWrite);
		// ForwardingMetadata and LinkedPropertyMetadata also register this name.
		RegisterProperty(StringTable.Get(408241880), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408646049), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408113144), PropertyFlags.ReadWrite);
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
