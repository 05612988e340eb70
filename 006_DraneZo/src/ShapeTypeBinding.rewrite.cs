/*
 * Binds script access for type pqa on the ObjectPrototype2.ObjectType host. It registers two names
 * of its own, then the pair of names shared by every type binding here, all four as read-write.
 */
using System;

internal sealed class ShapeTypeBinding : BaseFieldMapping
{
	#region Type Fields
	private static readonly Type targetType;

	static ShapeTypeBinding()
	{
		targetType = typeof(pqa);
	}
	#endregion
	#region Instance Methods
	public override void RegisterMembers()
	{
		fplc(StringTable.foup(618910529), BindingKind.ReadWrite);
		fplc(StringTable.foup(619418522), BindingKind.ReadWrite);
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
