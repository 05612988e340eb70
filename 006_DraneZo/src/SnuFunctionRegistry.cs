/// <summary>
/// Registers the snu type for scripts, handling six groups of member names directly in
/// InvokeFunction and passing all others to TypeRegistrationBase. The first two name pairs use the
/// same StringTable ids as OmlFunctionRegistry; one reads elxb() and the other writes through
/// elxc(). The remaining names serialize elxg(), call elxd() or elxe(), or return elxa().
/// RegisterFunctions declares seven names through crpx and the rest through crpy, two of them
/// ReadOnly.
/// </summary>
internal sealed class SnuFunctionRegistry : TypeRegistrationBase {
    private static readonly System.Type targetType;
    public SnuFunctionRegistry() {
    }
    public override System.Type GetTargetType() {
        return targetType;
    }
    protected override System.Type GetLibraryType() {
        return HostObjectBridge.objectType;
    }
    protected override ScriptValue InvokeFunction(string name, ScriptValue target, ScriptValue[] args) {
        // target.zoz() must be an snu, or the cast throws before any name is checked.
        snu element = (snu)target.zoz();
        if (name == StringTable.zlf(-881565981) || name == StringTable.zlf(-881565839)) {
            if (element.elxb() != null) {
                return dhpa(element.elxb());
            }
            return dhow();
        }
        if (name == StringTable.zlf(-881565961) || name == StringTable.zlf(-881565886)) {
            // A null argument triggers the apea call only when elxb() currently returns a value,
            // and nothing is passed to elxc.
            if (args[0].zoz() == null) {
                if (element.elxb() != null) {
                    element.diws().apea(element.diws().apdz(FormElementType.cubc()));
                }
            } else {
                // For a non-null argument, the apea step runs first, guarded by
                // blrf(FormElementType.cubc()) rather than elxb(). The string then goes to elxc
                // unless it equals StringTable entry -880983854, in which case only the apea step
                // happens.
                if (element.blrf(FormElementType.cubc()) != null) {
                    element.diws().apea(element.diws().apdz(FormElementType.cubc()));
                }
                if (args[0].ToString() != StringTable.zlf(-880983854)) {
                    element.elxc(args[0].ToString());
                }
            }
            return dhov();
        }
        if (name == StringTable.zlf(-881567701)) {
            vvm value = element.elxg();
            if (value != null) {
                System.Text.StringBuilder text = new System.Text.StringBuilder();
                // DocumentObject.diwl writes the elxg() value into the StringBuilder, and that
                // text is returned through dhpa; a null value yields dhov().
                DocumentObject.diwl(value, text);
                return dhpa(text.ToString());
            }
            return dhov();
        }
        if (name == StringTable.zlf(-881565726)) {
            element.elxd();
            return dhov();
        }
        if (name == StringTable.zlf(-881565948)) {
            // With one argument, the second value defaults to StringTable entry -881144948: ("a")
            // calls elxe("a", that default) and ("a", "b") calls elxe("a", "b"). Arguments past
            // the second are ignored.
            element.elxe(args[0].ToString(), args.Length == 1 ? StringTable.zlf(-881144948) : args[1].ToString());
            return dhov();
        }
        if (name == StringTable.zlf(-881567693)) {
            return dhpd(element.elxa());
        }
        return base.InvokeFunction(name, target, args);
    }
    static SnuFunctionRegistry() {
        targetType = typeof(snu);
    }
    public override void RegisterFunctions() {
        // These seven names use crpx, which takes no RegistrationKind. Two of them, -881565948 and
        // -881565726, are also handled in InvokeFunction.
        crpx(StringTable.zlf(-881565948));
        crpx(StringTable.zlf(-881565934));
        crpx(StringTable.zlf(-881565726));
        crpx(StringTable.zlf(-881565707));
        crpx(StringTable.zlf(-881565735));
        crpx(StringTable.zlf(-881565783));
        crpx(StringTable.zlf(-881565764));
        crpy(StringTable.zlf(-881566189), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881732443), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880878115), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744604), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881247779), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881247447), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880874492), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880989913), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881565823), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881565807), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881567643), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881148870), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881739290), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744130), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881738269), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881565865), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744179), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744186), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744173), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744212), RegistrationKind.ReadWrite);
        // This entry and the last one are registered ReadOnly; every other crpy entry is
        // ReadWrite.
        crpy(StringTable.zlf(-881567672), RegistrationKind.ReadOnly);
        crpy(StringTable.zlf(-881838777), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881565856), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743363), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881075975), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881565892), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881151343), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881155504), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881148683), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881148712), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881565856), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881567652), RegistrationKind.ReadOnly);
    }
}
