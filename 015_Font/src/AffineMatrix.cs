/// <summary>
/// Holds a double array that is set and returned as the same reference.
/// </summary>
internal sealed class AffineMatrix
{
    private double[] values;

    public double[] GetValues()
    {
        return values;
    }

    public void SetValues(double[] labels)
    {
        values = labels;
    }
}
