/// <summary>
/// Stores a double array reference; GetValues returns the array last set.
/// </summary>
internal sealed class VectorHolder
{
    private double[] values;

    public double[] GetValues()
    {
        return values;
    }

    public void SetValues(double[] newValues)
    {
        values = newValues;
    }
}
