/*
 * Binds host type xvu. RegisterMembers passes five string-table names to fplc as methods, and the
 * last two are the same entries ArrayBinding registers; GetBaseType reports the object prototype
 * type.
 */
using System;

internal sealed partial class CollectionBinding : BaseFieldMapping
{
	static CollectionBinding()
	{
		collectionType = typeof(xvu);
	}

	public override void RegisterMembers()
	{
		fplc(StringTable.foup(618913731), BindingKind.Method);
		fplc(StringTable.foup(619366202), BindingKind.Method);
		fplc(StringTable.foup(618913746), BindingKind.Method);
		fplc(StringTable.foup(619431210), BindingKind.Method);
		fplc(StringTable.foup(618910524), BindingKind.Method);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return collectionType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBaseType()
	{
		return ObjectPrototype2.ObjectType;
	}
}
