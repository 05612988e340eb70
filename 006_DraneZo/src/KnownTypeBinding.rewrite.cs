/*
 * Binds script access for type knc on the ObjectPrototype2.ObjectType host. RegisterMembers adds
 * one read-write name of its own, followed by the pair of names shared by every type binding here.
 */
using System;

internal sealed class KnownTypeBinding : BaseFieldMapping
{
	#region Type Fields
	private static readonly Type targetType;

	static KnownTypeBinding()
	{
		targetType = typeof(knc);
	}
	#endregion
	#region Instance Methods
	public override void RegisterMembers()
	{
		fplc(StringTable.foup(618910474), BindingKind.ReadWrite);
		fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
		fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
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
