/// <summary>
/// Script bridge for TextValue that declares four read-write property names and picks its action in
/// InvokeByName by the requested name. Each getter branch returns a string from dpsw, dpsy or dpta
/// wrapped with bmmu. Each setter branch passes the first argument's ToString text to dpsx, dpsz or
/// dptb and then defers to base.InvokeByName. Names that match nothing throw LookupException.
/// </summary>
internal sealed class TextBridge : ElementMemberBase {
    private static readonly System.Type managedType;
    static TextBridge() {
        managedType = typeof(TextValue);
    }
    public override void RegisterProperties() {
        eyvu(StringTable.xmn(-74987783), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74890011), RegistrationKind.ReadWrite);
    }
    public override System.Type ManagedType {
        get {
            return managedType;
        }
    }
    protected override System.Type FallbackType {
        get {
            return FunctionRegistry.ebgj;
        }
    }
    protected override ScriptValue InvokeByName(string name, ScriptValue target, ScriptValue[] arguments) {
        TextValue text = (TextValue)target.abcg();
        if (name == StringTable.xmn(-74987799)) {
            return bmmu(text.dpsw());
        }
        else if (name == StringTable.xmn(-74988003)) {
            text.dpsx(arguments[0].ToString());
        }
        else if (name == StringTable.xmn(-74988031)) {
            return bmmu(text.dpsy());
        }
        else if (name == StringTable.xmn(-74987981)) {
            text.dpsz(arguments[0].ToString());
        }
        else if (name == StringTable.xmn(-74987987)) {
            return bmmu(text.dpta());
        }
        else if (name == StringTable.xmn(-74987949)) {
            text.dptb(arguments[0].ToString());
        }
        else if (name == StringTable.xmn(-74531184)) {
            // This name pair is a second route to the same dpsw getter and dpsx setter as the
            // first pair, whereas in SvgLengthBridge the same pair handles invariant-culture text.
            return bmmu(text.dpsw());
        }
        else if (name == StringTable.xmn(-74531200)) {
            text.dpsx(arguments[0].ToString());
        }
        else {
            throw new LookupException(StringTable.xmn(-74987967));
        }
        return base.InvokeByName(name, target, arguments);
    }
}
