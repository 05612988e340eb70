/*
 * Binds script access for type vjd on the ObjectPrototype2.ObjectType host with six read-write
 * names. Unlike the other bindings, two further names follow the pair shared by every type binding
 * here.
 */
using System;

internal sealed class TableTypeBinding : BaseFieldMapping
{
	#region Type Fields
	private static readonly Type targetType;

	static TableTypeBinding()
	{
		targetType = typeof(vjd);
	}
	#endregion
	#region Instance Methods
	public override void RegisterMembers()
	{
		fplc(StringTable.foup(619361485), BindingKind.ReadWrite);
		fplc(StringTable.foup(618910474), BindingKind.ReadWrite);
		fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
		fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
		fplc(StringTable.foup(619613483), BindingKind.ReadWrite);
		fplc(StringTable.foup(619613488), BindingKind.ReadWrite);
	}

	public override Type GetTargetType()
	{
		return targetType;
	}

	protected override Type GetHostType()
	{
		return ObjectPrototype2.ObjectType;
	}
	#endregion
}
