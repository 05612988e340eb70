internal sealed partial class TypeBinder : BinderBase {
    /// <summary>
    /// Runs once before the class is first used, so TargetType always returns typeof(BoundType).
    /// </summary>
    static TypeBinder() {
        targetType = typeof(BoundType);
    }
    public override void ApplyDefaults() {
        // Registers three names, fetched from StringLookup by numeric key, all with
        // RegisterMode.All.
        Register(StringLookup.Get(-305093725), RegisterMode.All);
        Register(StringLookup.Get(-305006716), RegisterMode.All);
        Register(StringLookup.Get(-304175307), RegisterMode.All);
    }
    public override System.Type TargetType {
        get { return targetType; }
    }
    protected override System.Type FallbackType {
        // Defers to TypeRegistry.DefaultType on every read.
        get { return TypeRegistry.DefaultType; }
    }
}
