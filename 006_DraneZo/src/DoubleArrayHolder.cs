/// <summary>
/// Holds an array of values.
/// </summary>
internal sealed class DoubleArrayHolder
{
    /// <summary>
    /// Value array.
    /// </summary>
    private double[] values;

    /// <summary>
    /// Get the values.
    /// </summary>
    public double[] GetValues()
    {
        // Returns the stored array itself, not a copy; changes through it are visible to every
        // holder.
        return values;
    }

    /// <summary>
    /// Set the values.
    /// </summary>
    public void SetValues(double[] value)
    {
        values = value;
    }
}
