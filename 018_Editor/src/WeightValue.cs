/// <summary>
/// Record of kind 8 carrying a single double field.
/// </summary>
internal sealed class WeightValue : BaseRecordKind {
    private double value;

    public WeightValue() : base(8) {
    }
}
