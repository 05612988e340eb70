/*
 * Binds host type fai and keeps it in its own static read-only field, which the static constructor
 * sets once. RegisterMembers passes seven string-table names to fplc as methods, including the two
 * ArrayBinding also registers. The base type is the object prototype type.
 */
using System;

internal sealed class JsonBinding : BaseFieldMapping
{
	private static readonly Type jsonType;

	static JsonBinding()
	{
		jsonType = typeof(fai);
	}

	public override void RegisterMembers()
	{
		fplc(StringTable.foup(619613877), BindingKind.Method);
		fplc(StringTable.foup(618913419), BindingKind.Method);
		fplc(StringTable.foup(619373442), BindingKind.Method);
		fplc(StringTable.foup(618913434), BindingKind.Method);
		fplc(StringTable.foup(619187553), BindingKind.Method);
		fplc(StringTable.foup(619431210), BindingKind.Method);
		fplc(StringTable.foup(618910524), BindingKind.Method);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return jsonType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBaseType()
	{
		return ObjectPrototype2.ObjectType;
	}
}
