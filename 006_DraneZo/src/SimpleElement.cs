/// <summary>
/// Fixed-label element that registers itself through ffvh and keeps its source in ffvd.
/// </summary>
sealed class SimpleElement : dys {
    public override string GetLabel() {
        return StringTable.bcuv(515976066);
    }
    public override void Register() {
        ffvh(this);
    }
    public override void SetSource(tum source) {
        ffvd = source;
    }
}
