/*
 * Binds host type aavs. RegisterMembers passes two string-table names to fplc as methods, and
 * GetBaseType reports the object prototype type.
 */
using System;

internal sealed partial class ArrayBinding : BaseFieldMapping
{
	static ArrayBinding()
	{
		hostType = typeof(aavs);
	}

	public override void RegisterMembers()
	{
		fplc(StringTable.foup(619431210), BindingKind.Method);
		fplc(StringTable.foup(618910524), BindingKind.Method);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return hostType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBaseType()
	{
		return ObjectPrototype2.ObjectType;
	}
}
