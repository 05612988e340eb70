/// <summary>
/// Applies the owning ResultOptions value to the target, passing true only when its mode is
/// Enabled.
/// </summary>
internal sealed class ResultApplier : BaseTask {
    protected override void ApplyOption() {
        ResultOptions options = GetOwner() as ResultOptions;
        GetTarget().Apply(options.GetValue(), options.GetMode() == OptionSettings.ApplyMode.Enabled);
    }
}
