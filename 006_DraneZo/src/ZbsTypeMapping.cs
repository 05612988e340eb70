internal sealed partial class ZbsTypeMapping : BaseFieldMapping
{
	static ZbsTypeMapping()
	{
		zbsType = typeof(zbs);
	}

	public override void RegisterMappings()
	{
		// Six members are registered as Hidden. The last two keys match those in CzzTypeMapping.
		fplc(StringTable.foup(618906279), BindingKind.Hidden);
		fplc(StringTable.foup(618906249), BindingKind.Hidden);
		fplc(StringTable.foup(618906265), BindingKind.Hidden);
		fplc(StringTable.foup(618906218), BindingKind.Hidden);
		fplc(StringTable.foup(619431210), BindingKind.Hidden);
		fplc(StringTable.foup(618910524), BindingKind.Hidden);
	}

	public override global::System.Type TargetType()
	{
		// Returns the zbs type cached in the static constructor. ProxyType pairs it with
		// ObjectPrototype2.ObjectType.
		return zbsType;
	}

	protected override global::System.Type ProxyType()
	{
		return ObjectPrototype2.ObjectType;
	}
}
