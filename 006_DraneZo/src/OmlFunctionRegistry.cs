/// <summary>
/// Registers the oml type for scripts, and intercepts two pairs of member names in InvokeFunction
/// before falling back to TypeRegistrationBase. The first pair reads dmvn() from the element and
/// the second passes a string to dmvo(). Any other name goes to the base implementation.
/// </summary>
internal sealed class OmlFunctionRegistry : TypeRegistrationBase {
    private static readonly System.Type targetType;
    public OmlFunctionRegistry() {
    }
    public override System.Type GetTargetType() {
        return targetType;
    }
    protected override System.Type GetLibraryType() {
        return HostObjectBridge.objectType;
    }
    protected override ScriptValue InvokeFunction(string name, ScriptValue target, ScriptValue[] args) {
        // The target must unwrap to an oml, or the cast throws before any name is compared.
        oml element = (oml)target.zoz();
        if (name == StringTable.zlf(-881565981) || name == StringTable.zlf(-881565839)) {
            // Either name of the pair is accepted. A non-null dmvn() is wrapped with dhpa;
            // otherwise dhow() is returned.
            if (element.dmvn() != null) {
                return dhpa(element.dmvn());
            }
            return dhow();
        }
        if (name == StringTable.zlf(-881565961) || name == StringTable.zlf(-881565886)) {
            // Only the first argument is used, converted with ToString(), so a call with no
            // arguments throws IndexOutOfRangeException. The result is dhov().
            element.dmvo(args[0].ToString());
            return dhov();
        }
        return base.InvokeFunction(name, target, args);
    }
    static OmlFunctionRegistry() {
        targetType = typeof(oml);
    }
    public override void RegisterFunctions() {
        // Every member here is registered ReadWrite. Several ids also appear in the efj, weq and
        // snu registries; for example, all four register -880829839 and -881743377.
        crpy(StringTable.zlf(-881566189), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744604), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880874492), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881148870), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881739290), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744130), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744179), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744186), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744173), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744212), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881838777), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881565856), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743363), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881075975), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881151343), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881155504), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881148683), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881148712), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881565856), RegistrationKind.ReadWrite);
    }
}
