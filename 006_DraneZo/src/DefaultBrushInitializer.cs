/// <summary>
/// Copies the context range's enabled flag into the state's fill switch and, when fill is on, gives
/// a brush without a color black.
/// </summary>
internal sealed class DefaultBrushInitializer : GuardedOperation {
    protected override void Execute() {
        FlaggedRange range = GetContext() as FlaggedRange;
        GetState().SetFillEnabled(range.IsEnabled());
        if (!GetState().IsFillEnabled()) {
            return;
        }

        if (GetState().GetBrush().GetColor() == null) {
            GetState().GetBrush().SetColor(System.Drawing.Color.Black);
        }
    }
}
