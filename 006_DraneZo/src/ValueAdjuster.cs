/// <summary>
/// Returns a plus b minus c; for example, 10, 3 and 4 give 9.
/// </summary>
internal sealed class ValueAdjuster : IInterpolator {
    public double ComputeDistance(double a, double b, double c) {
        return a + b - c;
    }
}
