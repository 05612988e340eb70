internal sealed partial class BoxedValue : ResultValue2 {
    /// <summary>
    /// The wrapped host object. ToString calls its ToString directly, so it must not be null.
    /// </summary>
    private readonly object value;

    public BoxedValue(EvaluationContext2 context, object value) : base(context) {
        this.value = value;
    }

    public override object GetValue() {
        return value;
    }

    public override string ToString() {
        return value.ToString();
    }

    public override ValueWrapper2 ResolveMember(ScriptValue key) {
        // Symbol keys take the inherited lookup. Any other key is turned into its string form and
        // handed to the string-name overload.
        if (ValueChecks.IsSymbol(ValueConverter.ToPropertyKey(key))) {
            return base.ResolveMember(key);
        }

        string name = key.ToString();
        return ResolveMember(name);
    }

    private IStringsProvider FindStringsProvider() {
        // Walks the prototype chain from the nearest prototype outward. It returns the first
        // provider whose GetStrings is non-null, or null if none matches.
        for (ResultValue2 current = GetPrototype(); current != null; current = current.GetPrototype()) {
            IStringsProvider provider = current as IStringsProvider;
            if (provider != null && provider.GetStrings() != null) {
                return provider;
            }
        }

        return null;
    }

    private bool IsUnshadowedMember(string name, IStringsProvider provider) {
        // The name must be one of the provider's member names for the wrapped value.
        if (!System.Linq.Enumerable.Contains<string>(provider.GetMemberNames().Invoke(GetValue()), name)) {
            return false;
        }

        // Any own-member or prototype-chain match other than the Undefined singleton counts as
        // shadowing, which makes the result false.
        if (!ReferenceEquals(base.ResolveMember((ScriptValue)name), ValueWrapper2.Undefined)) {
            return false;
        }

        for (ResultValue2 current = GetPrototype(); current != null; current = current.GetPrototype()) {
            if (!ReferenceEquals(current.ResolveMember((ScriptValue)name), ValueWrapper2.Undefined)) {
                return false;
            }
        }

        return true;
    }
}
