internal sealed partial class PropertyAccessor : ObjectPropertyBase {
    /// <summary>
    /// The static constructor fixes TargetType before any instance is used, so GetTargetType always
    /// returns PropertyTarget's type.
    /// </summary>
    static PropertyAccessor() {
        TargetType = typeof(PropertyTarget);
    }
    public override void RegisterEntries() {
        // Seven entries are registered, each read-write, with names looked up in StringTable by
        // number rather than written literally.
        RegisterEntry(StringTable.GetString(-1694652591), AccessKind.ReadWrite);
        RegisterEntry(StringTable.GetString(-1696035308), AccessKind.ReadWrite);
        RegisterEntry(StringTable.GetString(-1695801184), AccessKind.ReadWrite);
        RegisterEntry(StringTable.GetString(-1696015978), AccessKind.ReadWrite);
        RegisterEntry(StringTable.GetString(-1696570782), AccessKind.ReadWrite);
        RegisterEntry(StringTable.GetString(-1695962144), AccessKind.ReadWrite);
        RegisterEntry(StringTable.GetString(-1696565286), AccessKind.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType() {
        return TargetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetStateType() {
        return TypeRegistry.ObjectType;
    }
    protected override ValueWrapper DispatchInvoke(string name, ValueWrapper target, ValueWrapper[] args) {
        // The explicit cast throws InvalidCastException if the wrapped object is a non-null object
        // of another type.
        PropertyTarget propertyTarget = (PropertyTarget)target.GetObject();
        if (name == StringTable.GetString(-1694652607)) {
            return CreateValue(propertyTarget.GetValue());
        }
        if (name == StringTable.GetString(-1694653267)) {
            // This branch needs at least one argument, because an empty args array throws
            // IndexOutOfRangeException here.
            propertyTarget.SetValue(args[0].ToString());
            return CreateUndefined();
        }
        // Any name matching neither branch goes to the base class's dispatch.
        return base.DispatchInvoke(name, target, args);
    }
}
