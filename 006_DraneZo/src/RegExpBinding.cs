/*
 * Binds host type aaku. RegisterMembers passes three string-table names to fplc as methods, two of
 * them shared with the other bindings, and the object prototype type serves as base type.
 */
using System;

internal sealed partial class RegExpBinding : BaseFieldMapping
{
	static RegExpBinding()
	{
		regExpType = typeof(aaku);
	}

	public override void RegisterMembers()
	{
		fplc(StringTable.foup(618929651), BindingKind.Method);
		fplc(StringTable.foup(619431210), BindingKind.Method);
		fplc(StringTable.foup(618910524), BindingKind.Method);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return regExpType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBaseType()
	{
		return ObjectPrototype2.ObjectType;
	}
}
