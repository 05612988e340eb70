/// <summary>
/// Gives script access to a StyleDeclaration through four read-write members and a name-dispatched
/// InvokeMethod. InvokeMethod unwraps the target and matches the method name against string-table
/// entries in order. A getter returns a value from the declaration. A setter applies its change and
/// then passes control to the base implementation. A name that matches nothing throws
/// BindingException.
/// </summary>
internal sealed class StyleDeclarationBinding : PropertyBindingBase {
    private static readonly System.Type targetType;
    public StyleDeclarationBinding() {
    }
    static StyleDeclarationBinding() {
        targetType = typeof(StyleDeclaration);
    }
    public override void RegisterMembers() {
        AddMember(StringTable.Get(1666870614), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1666297055), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1667207258), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1666508728), AccessFlags.ReadWrite);
    }
    public override System.Type GetTargetType() {
        return targetType;
    }
    protected override System.Type GetDefaultType() {
        return SvgConstants.DefaultObjectType;
    }
    protected override CallResult InvokeMethod(string name, CallResult target, CallResult[] args) {
        // The cast runs before the name check, so a target of another type throws
        // InvalidCastException even when the name is unknown.
        StyleDeclaration declaration = (StyleDeclaration)target.Unwrap();
        if (name == StringTable.Get(1666870630)) {
            // A missing declaration gives undefined for every getter and setter below.
            if (declaration == null) {
                return CreateUndefined();
            }
            // GetFloatValue returns a nullable float, and reading Value throws
            // InvalidOperationException when it holds no value.
            return CreateNumber(declaration.GetFloatValue().Value);
        } else if (name == StringTable.Get(1666870642)) {
            if (declaration == null) {
                return CreateUndefined();
            }
            // The setter branches return nothing here; after making the change they fall through
            // to base.InvokeMethod at the end.
            declaration.SetFloatValue(new System.Nullable<float>((float)args[0].ToNumber()));
        } else if (name == StringTable.Get(1666870542)) {
            if (declaration == null) {
                return CreateUndefined();
            }
            return CreateString(declaration.GetStringValue());
        } else if (name == StringTable.Get(1666870544)) {
            if (declaration == null) {
                return CreateUndefined();
            }
            declaration.SetStringValue(args[0].ToString());
        } else if (name == StringTable.Get(1666870562)) {
            if (declaration == null) {
                return CreateUndefined();
            }
            return CreateString(declaration.GetText());
        } else if (name == StringTable.Get(1666870576)) {
            if (declaration == null) {
                return CreateUndefined();
            }
            declaration.SetText(args[0].ToString());
        } else if (name == StringTable.Get(1666391674)) {
            if (declaration == null) {
                return CreateUndefined();
            }
            // The float is formatted with the invariant culture, so 0.5 becomes "0.5" whatever the
            // current culture is.
            return CreateString(declaration.GetFloatValue().Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        } else if (name == StringTable.Get(1666391562)) {
            if (declaration == null) {
                return CreateUndefined();
            }
            // NumberStyles.Any with the invariant culture accepts forms such as "1,250.5" or
            // "1e3". Text that does not parse throws FormatException.
            declaration.SetFloatValue(new System.Nullable<float>(float.Parse(args[0].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture)));
        } else {
            throw new BindingException(StringTable.Get(1666867918));
        }
        return base.InvokeMethod(name, target, args);
    }
}
