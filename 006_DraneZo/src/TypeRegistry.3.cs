/// <summary>
/// Describes type vmb by registering two table-named members as properties and by reporting
/// ObjectPrototype2.ObjectType as its base type.
/// </summary>
internal sealed class TypeRegistry : BaseFieldMapping {
    private static readonly System.Type s_targetType;

    static TypeRegistry() => s_targetType = typeof(vmb);
    public override void RegisterTypes() {
        fplc(StringTable.foup(619431210), BindingKind.Property);
        fplc(StringTable.foup(618910524), BindingKind.Property);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType() => s_targetType;

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType() => ObjectPrototype2.ObjectType;
}
