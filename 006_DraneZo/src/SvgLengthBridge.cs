/// <summary>
/// Script bridge for LengthValue2 that declares four read-write property names and answers calls in
/// InvokeByName by comparing the requested name with StringTable entries. One name pair reads and
/// writes the length's decimal as a number, and another pair reads and writes it as
/// invariant-culture text. Two more pairs pass strings to and from acmj/acmk and acml/acmm. Getter
/// branches return directly, setter branches fall through to base.InvokeByName, and an unknown name
/// throws LookupException.
/// </summary>
internal sealed class SvgLengthBridge : ElementMemberBase {
    private static readonly System.Type managedType;
    static SvgLengthBridge() {
        managedType = typeof(LengthValue2);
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
        LengthValue2 length = (LengthValue2)target.abcg();
        if (name == StringTable.xmn(-74987799)) {
            // A null target yields bmmq() here and in the text getter.
            if (length == null) {
                return bmmq();
            }
            // acmh() must hold a value, because Nullable.Value throws InvalidOperationException
            // when it is empty. The decimal is converted to double for bmmw.
            return bmmw((double)length.acmh().Value);
        }
        else if (name == StringTable.xmn(-74988003)) {
            length.acmi(new System.Nullable<decimal>((decimal)arguments[0].abdh()));
        }
        else if (name == StringTable.xmn(-74988031)) {
            return bmmu(length.acmj());
        }
        else if (name == StringTable.xmn(-74987981)) {
            length.acmk(arguments[0].ToString());
        }
        else if (name == StringTable.xmn(-74987987)) {
            return bmmu(length.acml());
        }
        else if (name == StringTable.xmn(-74987949)) {
            length.acmm(arguments[0].ToString());
        }
        else if (name == StringTable.xmn(-74531184)) {
            if (length == null) {
                return bmmq();
            }
            decimal value = length.acmh().Value;
            // Invariant formatting keeps the decimal's scale, so 12.50m becomes "12.50" whatever
            // the thread culture.
            return bmmu(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        else if (name == StringTable.xmn(-74531200)) {
            // NumberStyles.Any with the invariant culture accepts thousands separators, signs and
            // exponents, so "1,234.5" parses to 1234.5m. Text that cannot be parsed throws
            // FormatException.
            length.acmi(new System.Nullable<decimal>(decimal.Parse(arguments[0].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture)));
        }
        else {
            throw new LookupException(StringTable.xmn(-74987967));
        }
        // Only setter branches reach this line, and their result is whatever base.InvokeByName
        // returns.
        return base.InvokeByName(name, target, arguments);
    }
}
