/// <summary>
/// Pairs ObjectTypes.Source with CachedItem; the static constructor stores CachedItem in targetType
/// before any instance exists, and GetTargetType returns it.
/// </summary>
internal sealed class TypeBinding : FormatBinderBase {
    static TypeBinding() {
        targetType = typeof(CachedItem);
    }
    public override void Initialize() {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType() {
        return targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetSourceType() {
        return ObjectTypes.Source;
    }
}
