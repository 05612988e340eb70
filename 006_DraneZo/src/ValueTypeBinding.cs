internal sealed partial class ValueTypeBinding : ManagedTypeBase
{
    /// <summary>
    /// typeof(ValueType) is cached once here, and GetValueType returns that stored field.
    /// </summary>
    static ValueTypeBinding() {
        valueType = typeof(ValueType);
    }
	public override void RegisterMembers() {
		// Four names are registered as Denied; three of the keys also appear in
		// ProxiedTypeBinding.
		RegisterMember(StringTable.Get(-614984827), MemberRestriction.Denied);
		RegisterMember(StringTable.Get(-615503446), MemberRestriction.Denied);
		RegisterMember(StringTable.Get(-614860706), MemberRestriction.Denied);
		RegisterMember(StringTable.Get(-615503404), MemberRestriction.Denied);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetValueType() {
		return valueType;
	}

	[System.Runtime.CompilerServices.SpecialName()]
	protected override System.Type GetRuntimeType() {
		// The runtime type is reported as KnownTypes.ObjectType, not the cached valueType.
		return KnownTypes.ObjectType;
	}
}
