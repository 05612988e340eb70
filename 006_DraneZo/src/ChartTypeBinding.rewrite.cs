/*
 * Binds script access for values of type ord. The static constructor fixes the target type,
 * RegisterMembers exposes five member names as read-write, and lookups are hosted on
 * ObjectPrototype2.ObjectType.
 */
using System;

internal sealed class ChartTypeBinding : BaseFieldMapping
{
	#region Type Fields
	private static readonly Type targetType;

	static ChartTypeBinding()
	{
		targetType = typeof(ord);
	}
	#endregion
	#region Instance Methods
	public override void RegisterMembers()
	{
		fplc(StringTable.foup(618913776), BindingKind.ReadWrite);
		fplc(StringTable.foup(619606543), BindingKind.ReadWrite);
		fplc(StringTable.foup(619612123), BindingKind.ReadWrite);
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
