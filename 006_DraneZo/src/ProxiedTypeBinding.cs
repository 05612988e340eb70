internal sealed partial class ProxiedTypeBinding : ManagedTypeBase
{
    /// <summary>
    /// The type object is cached once in the static constructor, before any instance is used, so
    /// GetProxiedType returns the same stored value on every call.
    /// </summary>
    static ProxiedTypeBinding() {
        proxiedType = typeof(ProxiedType);
    }
	public override void RegisterMembers() {
		// Six member names, looked up from StringTable by key, are each registered with the Denied
		// restriction.
		RegisterMember(StringTable.Get(-614570100), MemberRestriction.Denied);
		RegisterMember(StringTable.Get(-615392939), MemberRestriction.Denied);
		RegisterMember(StringTable.Get(-615392991), MemberRestriction.Denied);
		RegisterMember(StringTable.Get(-615503446), MemberRestriction.Denied);
		RegisterMember(StringTable.Get(-614860706), MemberRestriction.Denied);
		RegisterMember(StringTable.Get(-615503404), MemberRestriction.Denied);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type GetProxiedType() {
		return proxiedType;
	}

	[System.Runtime.CompilerServices.SpecialName()]
	protected override System.Type GetRuntimeType() {
		return KnownTypes.ObjectType;
	}

	protected override ScriptValue InvokeMember(string name, ScriptValue target, ScriptValue[] arguments) {
		// If the name matches either of two table entries, a suffix from the table is appended
		// before the base call runs; other names pass through unchanged.
		if (name == StringTable.Get(-615676807)
			|| name == StringTable.Get(-615676855))
			name += StringTable.Get(-615676839);

		return base.InvokeMember(name, target, arguments);
	}
}
