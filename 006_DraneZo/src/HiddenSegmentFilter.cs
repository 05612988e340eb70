/// <summary>
/// Matches a canvas whose surface style reports not visible. A surface with no style never matches.
/// </summary>
internal sealed class HiddenSegmentFilter : TypeNameBase {
    public override bool Evaluate222(Canvas canvas) {
        if (canvas.GetSurface().GetStyle() != null) {
            return !canvas.GetSurface().GetStyle().IsVisible();
        }
        return false;
    }
}
