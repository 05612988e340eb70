/// <summary>
/// Record of kind 22 carrying a single float field.
/// </summary>
internal sealed class FloatingLength : BaseRecordKind {
    private float value;

    public FloatingLength() : base(22) {
    }
}
