/*
 * Binds FieldTarget as its target type, registers two property bindings by looked-up name, and
 * reports the shared object type as its proxy base.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class OrhProxy : BaseFieldMapping
{
	private static readonly Type targetType;

	static OrhProxy()
	{
		targetType = typeof(FieldTarget);
	}

	public override void RegisterMembers()
	{
		// ProxyCallHandler registers these same two names and adds two more.
		fplc(StringTable.foup(619431210), BindingKind.Property);
		fplc(StringTable.foup(618910524), BindingKind.Property);
	}

	[SpecialName]
	public override Type TargetType()
	{
		return targetType;
	}

	[SpecialName]
	protected override Type ProxyBaseType()
	{
		return ObjectPrototype2.ObjectType;
	}
}
