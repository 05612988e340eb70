/// <summary>
/// Holds an enabled flag and a scale value; both start at false and 0.
/// </summary>
internal sealed class NumericOptions : ChildNode2
{
    /// <summary>
    /// Whether the option is enabled
    /// 
    /// </summary>
    private bool enabled;

    /// <summary>
    /// The scale value
    /// 
    /// </summary>
    private double scale;

    /// <summary>
    /// Gets whether the option is enabled
    /// 
    /// </summary>
    public bool IsEnabled()
    {
        return enabled;
    }

    /// <summary>
    /// Sets whether the option is enabled
    /// 
    /// </summary>
    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// Gets the scale value
    /// 
    /// </summary>
    public double GetScale()
    {
        return scale;
    }

    /// <summary>
    /// Sets the scale value
    /// 
    /// </summary>
    public void SetScale(double value)
    {
        scale = value;
    }
}
