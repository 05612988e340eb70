/// <summary>
/// Holds one style builder. GetContext returns null until SetContext is called.
/// </summary>
internal abstract class ContextHolder3
{
    /// <summary>
    /// Stored style builder.
    /// </summary>
    private IStyleBuilder context;

    /// <summary>
    /// Gets the style builder.
    /// </summary>
    /// <returns>Style builder.</returns>
    public IStyleBuilder GetContext()
    {
        return this.context;
    }

    /// <summary>
    /// Sets the style builder.
    /// </summary>
    /// <param name="value"> Value for setter.</param>
    public void SetContext(IStyleBuilder value)
    {
        this.context = value;
    }
}
