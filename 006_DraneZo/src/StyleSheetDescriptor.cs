/// <summary>
/// Exposes a CSS style sheet to scripts: two read-only properties for the owner rule and the rule
/// list, plus methods to insert and delete rules. Getters convert references through
/// ValueConverter. The methods unpack the script arguments and call the style sheet directly.
/// </summary>
internal sealed class StyleSheetDescriptor : ElementBinding<CssStyleSheet> {
    public StyleSheetDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-881248321);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Category() {
        return StringTable.GetString(-881248258);
    }
    protected override void DefineProperties(AttributeRegistry<CssStyleSheet>.Builder builder) {
        builder.DefineProperty(StringTable.GetString(-881248304), MemberKind.ReadOnly, new System.Func<CssStyleSheet, ScriptValue2>(GetOwnerRule), (System.Action<CssStyleSheet, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-881248384), MemberKind.ReadOnly, new System.Func<CssStyleSheet, ScriptValue2>(GetCssRules), (System.Action<CssStyleSheet, ScriptValue2>)null);
        builder.DefineMethod(StringTable.GetString(-881248367), new System.Func<CssStyleSheet, ScriptValue2[], ScriptValue2>(InsertRule));
        // DeleteRule is registered as an action, so the script call returns no value.
        builder.DefineMethod(StringTable.GetString(-881250208), new System.Action<CssStyleSheet, ScriptValue2[]>(DeleteRule));
    }
    private ScriptValue2 GetOwnerRule(CssStyleSheet styleSheet) {
        // The as cast gives null both when there is no owner rule and when the rule is not an
        // ElementReference; in both cases the script receives null.
        ElementReference ownerRule = (object)styleSheet.GetOwnerRule() as ElementReference;
        if (ownerRule == null) {
            return null;
        }
        return ValueConverter.Create(ownerRule, GetBindingContext()).ToScriptValue();
    }
    private ScriptValue2 GetCssRules(CssStyleSheet styleSheet) {
        ElementReference rules = (object)styleSheet.CSSRules as ElementReference;
        if (rules == null) {
            return null;
        }
        return ValueConverter.Create(rules, GetBindingContext()).ToScriptValue();
    }
    private ScriptValue2 InsertRule(CssStyleSheet styleSheet, ScriptValue2[] arguments) {
        string rule = (string)arguments[0].GetObject();
        // The index is optional: with a single argument it defaults to 0. Otherwise it is
        // converted to long, and a value that cannot convert throws.
        long index = arguments.Length > 1 ? (long)System.Convert.ChangeType(arguments[1].GetObject(), typeof(long)) : 0L;
        long result = styleSheet.InsertRule(rule, index);
        // The long returned by InsertRule is boxed and wrapped for the script.
        return Wrap((object)result);
    }
    private void DeleteRule(CssStyleSheet styleSheet, ScriptValue2[] arguments) {
        // Needs at least one argument; an empty array throws IndexOutOfRangeException before
        // DeleteRule is called.
        long index = (long)System.Convert.ChangeType(arguments[0].GetObject(), typeof(long));
        styleSheet.DeleteRule(index);
    }
}
