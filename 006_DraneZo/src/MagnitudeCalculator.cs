/// <summary>
/// Returns the absolute value of its input, so -3.5 becomes 3.5.
/// </summary>
internal sealed class MagnitudeCalculator : IScaler {
    public double Scale(double value) {
        if (value < 0d) {
            return -1d * value;
        }
        return value;
    }
}
