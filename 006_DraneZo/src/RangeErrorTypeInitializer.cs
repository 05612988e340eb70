internal sealed partial class RangeErrorTypeInitializer : BaseFieldMapping {
    /// <summary>
    /// The target Type is resolved once, when the class is first used.
    /// </summary>
    static RangeErrorTypeInitializer() => afxm = typeof(pxb);
    /// <summary>
    /// Registers the same two read-write keys as ErrorTypeInitializer.
    /// </summary>
    public override void RegisterFunctions() {
        fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType() => afxm;
    /// <summary>
    /// The base type is ObjectPrototype2.ObjectType, as for ErrorTypeInitializer.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetBaseType() => ObjectPrototype2.ObjectType;
}
