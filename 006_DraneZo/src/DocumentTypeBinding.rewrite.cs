/*
 * Binds script access for type vkv on the ObjectPrototype2.ObjectType host, registering four
 * read-write member names. The last two are the same pair that every type binding here registers.
 */
using System;

internal sealed class DocumentTypeBinding : BaseFieldMapping
{
	#region Type Fields
	private static readonly Type targetType;

	static DocumentTypeBinding()
	{
		targetType = typeof(vkv);
	}
	#endregion
	#region Instance Methods
	public override void RegisterMembers()
	{
		fplc(StringTable.foup(618907595), BindingKind.ReadWrite);
		fplc(StringTable.foup(619045770), BindingKind.ReadWrite);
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
