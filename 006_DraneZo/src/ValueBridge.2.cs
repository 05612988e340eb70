/// <summary>
/// Script bridge for ValueModel, built the same way as TextBridge. InvokeByName matches the
/// requested name against StringTable entries. For getter names it returns aqct, aqcv or aqcx
/// wrapped by bmmu. For setter names it passes the first argument's ToString text to aqcu, aqcw or
/// aqcy, then defers to base.InvokeByName. Any other name throws LookupException.
/// </summary>
internal sealed class ValueBridge : ElementMemberBase {
    private static readonly System.Type managedType;
    static ValueBridge() {
        managedType = typeof(ValueModel);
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
        // The target is cast before the name is checked, so a target of another type throws
        // InvalidCastException even when the name is unknown.
        ValueModel model = (ValueModel)target.abcg();
        if (name == StringTable.xmn(-74987799)) {
            return bmmu(model.aqct());
        }
        else if (name == StringTable.xmn(-74988003)) {
            model.aqcu(arguments[0].ToString());
        }
        else if (name == StringTable.xmn(-74988031)) {
            return bmmu(model.aqcv());
        }
        else if (name == StringTable.xmn(-74987981)) {
            model.aqcw(arguments[0].ToString());
        }
        else if (name == StringTable.xmn(-74987987)) {
            return bmmu(model.aqcx());
        }
        else if (name == StringTable.xmn(-74987949)) {
            model.aqcy(arguments[0].ToString());
        }
        else if (name == StringTable.xmn(-74531184)) {
            // Same getter and setter as the first name pair.
            return bmmu(model.aqct());
        }
        else if (name == StringTable.xmn(-74531200)) {
            model.aqcu(arguments[0].ToString());
        }
        else {
            throw new LookupException(StringTable.xmn(-74987967));
        }
        return base.InvokeByName(name, target, arguments);
    }
}
