/// <summary>
/// The BoolState value.
/// </summary>
internal sealed class BoolState : EncodedImage2
{
    /// <summary>
    /// The value of the flag.
    /// </summary>
    private bool enabled = false;

    /// <summary>
    /// The constructor of BoolState.
    /// </summary>
    public BoolState()
    {
    }

    /// <summary>
    /// Get the value of the flag.
    /// </summary>
    /// <returns>The value of the flag.</returns>
    public bool IsEnabled()
    {
        // The flag starts false until SetEnabled is called.
        return enabled;
    }

    /// <summary>
    /// Set the value of the flag.
    /// </summary>
    /// <param name="value">The value of the flag.</param>
    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }
}
