/*
 * Binds script access for type yjs on the ObjectPrototype2.ObjectType host. RegisterMembers
 * exposes three names of its own, then the pair of names shared by every type binding here, giving
 * five read-write members in all.
 */
using System;

internal sealed class StyleTypeBinding : BaseFieldMapping
{
	#region Type Fields
	private static readonly Type targetType;

	static StyleTypeBinding()
	{
		targetType = typeof(yjs);
	}
	#endregion
	#region Instance Methods
	public override void RegisterMembers()
	{
		fplc(StringTable.foup(618913374), BindingKind.ReadWrite);
		fplc(StringTable.foup(618929651), BindingKind.ReadWrite);
		fplc(StringTable.foup(619041905), BindingKind.ReadWrite);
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
