internal sealed partial class ErrorTypeInitializer : BaseFieldMapping {
    /// <summary>
    /// The target Type is resolved once, when the class is first used, and GetTargetType returns
    /// that cached value.
    /// </summary>
    static ErrorTypeInitializer() => aelg = typeof(ndx);
    /// <summary>
    /// Registers two read-write members. RangeErrorTypeInitializer registers the same two keys.
    /// </summary>
    public override void RegisterFunctions() {
        fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType() => aelg;
    /// <summary>
    /// The base type is ObjectPrototype2.ObjectType.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetBaseType() => ObjectPrototype2.ObjectType;
}
