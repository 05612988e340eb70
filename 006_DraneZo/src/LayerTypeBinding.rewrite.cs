/*
 * Binds script access for type zua on the ObjectPrototype2.ObjectType host. It registers two names
 * of its own, followed by the shared pair of names, all four as read-write.
 */
using System;

internal sealed class LayerTypeBinding : BaseFieldMapping
{
	#region Type Fields
	private static readonly Type targetType;

	static LayerTypeBinding()
	{
		targetType = typeof(zua);
	}
	#endregion
	#region Instance Methods
	public override void RegisterMembers()
	{
		fplc(StringTable.foup(619613877), BindingKind.ReadWrite);
		fplc(StringTable.foup(619187553), BindingKind.ReadWrite);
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
