/*
 * Registers four read-write field mappings, whose names come from the string table, for
 * MappedObject. That type is cached once in a static field by the static constructor, and the
 * proxy type comes from ObjectPrototype2.ObjectType.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class FeatureRegistration : BaseFieldMapping
{
	public override void RegisterMappings()
	{
		Map(StringTable.Get(618905707), BindingKind.ReadWrite);
		Map(StringTable.Get(619045770), BindingKind.ReadWrite);
		Map(StringTable.Get(619431210), BindingKind.ReadWrite);
		Map(StringTable.Get(618910524), BindingKind.ReadWrite);
	}

	[SpecialName]
	public override Type TargetType()
	{
		return targetType;
	}

	[SpecialName]
	protected override Type ProxyType()
	{
		return ObjectPrototype2.ObjectType;
	}

	static FeatureRegistration()
	{
		targetType = typeof(MappedObject);
	}
}
