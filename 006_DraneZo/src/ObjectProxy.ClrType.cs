internal sealed partial class ObjectProxy : ObjectBase {
    /// <summary>
    /// Runs once per type and fixes objectType to System.Object, the value that ClrType reports.
    /// </summary>
    static ObjectProxy() {
        objectType = typeof(object);
    }
    public override void Initialize() {
        eyvu(StringTable.xmn(-74623453), RegistrationKind.Method);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ClrType() {
        return objectType;
    }
    /// <summary>
    /// Only one method name is handled; any other name throws LookupException.
    /// </summary>
    protected override ScriptValue InvokeNamedMethod(string name, ScriptValue target, ScriptValue[] arguments) {
        // The target must hold an ObjectValue, or the cast throws InvalidCastException before the
        // name is checked.
        var value = (ObjectValue) target.abcg();
        if (name == StringTable.xmn(-74974347)) { return bmmu(value.cxmp()); }
        throw new LookupException(StringTable.xmn(-74987967));
    }
}
