/// <summary>
/// Fixes the bounded setting's minimum at 0 and its maximum at 100.
/// </summary>
internal sealed class PercentRange3 : BoundedSetting2, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable {
    public override int GetMinimum() {
        return 0;
    }
    public override int GetMaximum() {
        return 100;
    }
}
