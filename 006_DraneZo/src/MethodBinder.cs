internal sealed partial class MethodBinder : ObjectBase {
    /// <summary>
    /// ResultType returns this type, so values handled here are expected to wrap a ScriptObject.
    /// </summary>
    static MethodBinder() {
        targetType = typeof(ScriptObject);
    }
    /// <summary>
    /// Registers thirteen properties and one method. Each registered property name is handled by a
    /// branch in InvokeByName.
    /// </summary>
    public override void RegisterEntries() {
        AddProperty(StringTable.Get(-74975026));
        AddProperty(StringTable.Get(-74974984));
        AddProperty(StringTable.Get(-74974993));
        AddProperty(StringTable.Get(-74897141));
        AddProperty(StringTable.Get(-74894113));
        AddProperty(StringTable.Get(-74975203));
        AddProperty(StringTable.Get(-74975229));
        AddProperty(StringTable.Get(-74975181));
        AddProperty(StringTable.Get(-74975198));
        AddProperty(StringTable.Get(-74975139));
        AddProperty(StringTable.Get(-74893331));
        AddProperty(StringTable.Get(-74897088));
        AddProperty(StringTable.Get(-74897035));
        AddEntry(StringTable.Get(-75357463), RegistrationKind.Method);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ResultType() {
        return targetType;
    }
    /// <summary>
    /// Picks the branch by comparing the name with table strings. The wrapped target must be a
    /// ScriptObject, or the cast throws InvalidCastException. A name that matches no branch throws
    /// LookupException.
    /// </summary>
    protected override ScriptValue InvokeByName(string name, ScriptValue target, ScriptValue[] args) {
        ScriptObject obj = (ScriptObject)target.GetWrapped();
        // Answers to the first and fifth registered names. It needs args[0] to hold a NodeQuery,
        // and it returns undefined while the object is not attached.
        if (name == StringTable.Get(-74975026) || name == StringTable.Get(-74894113)) {
            if (!obj.IsAttached()) {
                return Undefined();
            }
            return Wrap(obj.FindPrevious((NodeQuery)args[0].GetValue()));
        }
        // Answers to the second and seventh registered names. The parent is wrapped whether or not
        // the object is attached.
        if (name == StringTable.Get(-74974984) || name == StringTable.Get(-74975229)) {
            return Wrap(obj.GetParent());
        }
        // Answers to the third and eighth registered names. Like the previous-lookup branch, it
        // needs a NodeQuery in args[0] and an attached object.
        if (name == StringTable.Get(-74974993) || name == StringTable.Get(-74975181)) {
            if (!obj.IsAttached()) {
                return Undefined();
            }
            return Wrap(obj.FindNext((NodeQuery)args[0].GetValue()));
        }
        // The seven remaining registered property names all give undefined.
        if (name == StringTable.Get(-74975203)
            || name == StringTable.Get(-74897141)
            || name == StringTable.Get(-74975198)
            || name == StringTable.Get(-74975139)
            || name == StringTable.Get(-74893331)
            || name == StringTable.Get(-74897088)
            || name == StringTable.Get(-74897035)) {
            return Undefined();
        }
        // This name is not among the registered properties, yet it returns whether the object is
        // attached.
        if (name == StringTable.Get(-74975164)) {
            return WrapBool(obj.IsAttached());
        }
        throw new LookupException(StringTable.Get(-74987967));
    }
}
