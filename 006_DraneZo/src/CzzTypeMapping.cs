internal sealed partial class CzzTypeMapping : BaseFieldMapping
{
	static CzzTypeMapping()
	{
		czzType = typeof(czz);
	}

	public override void RegisterMappings()
	{
		// Five members are registered as Hidden. The last two keys are the same ones
		// ZbsTypeMapping registers.
		fplc(StringTable.foup(618907068), BindingKind.Hidden);
		fplc(StringTable.foup(619599189), BindingKind.Hidden);
		fplc(StringTable.foup(618907017), BindingKind.Hidden);
		fplc(StringTable.foup(619431210), BindingKind.Hidden);
		fplc(StringTable.foup(618910524), BindingKind.Hidden);
	}

	public override global::System.Type TargetType()
	{
		// The type is cached once in the static constructor, and ProxyType pairs it with
		// ObjectPrototype2.ObjectType.
		return czzType;
	}

	protected override global::System.Type ProxyType()
	{
		return ObjectPrototype2.ObjectType;
	}
}
