/*
 * Binds host type msj. RegisterMembers passes fourteen string-table names to fplc, all as methods;
 * among them are the two entries that every BaseFieldMapping binding in these files registers.
 * GetBaseType reports the object prototype type.
 */
using System;

internal sealed partial class MathBinding : BaseFieldMapping
{
	static MathBinding()
	{
		mathType = typeof(msj);
	}

	public override void RegisterMembers()
	{
		fplc(StringTable.foup(618906484), BindingKind.Method);
		fplc(StringTable.foup(619369229), BindingKind.Method);
		fplc(StringTable.foup(619368596), BindingKind.Method);
		fplc(StringTable.foup(619368639), BindingKind.Method);
		fplc(StringTable.foup(619621124), BindingKind.Method);
		fplc(StringTable.foup(618906433), BindingKind.Method);
		fplc(StringTable.foup(618906451), BindingKind.Method);
		fplc(StringTable.foup(618906404), BindingKind.Method);
		fplc(StringTable.foup(618906421), BindingKind.Method);
		fplc(StringTable.foup(618906374), BindingKind.Method);
		fplc(StringTable.foup(619372166), BindingKind.Method);
		fplc(StringTable.foup(619431210), BindingKind.Method);
		fplc(StringTable.foup(618910524), BindingKind.Method);
		fplc(StringTable.foup(619609248), BindingKind.Method);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return mathType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBaseType()
	{
		return ObjectPrototype2.ObjectType;
	}
}
