using ZenbeMex;

/// <summary>
/// Represents actual document format data.
/// </summary>
internal sealed class LoadSettings
{
    //Actual document format.
    private LoadFormat _loadFormat;

    /// <summary>
    /// Holds the flag passed to the constructor as is.
    /// </summary>
    private bool _enabled;

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadSettings"/> class.
    /// </summary>
    /// <param name="loadFormat">Actual document format.</param>
    /// <param name="enabled">The flag value.</param>
    public LoadSettings(LoadFormat loadFormat, bool enabled)
    {
        // Both setters are private and called only here, so an instance never changes after
        // construction.
        SetLoadFormat(loadFormat);
        SetEnabled(enabled);
    }

    /// <summary>
    /// Gets actual document format.
    /// </summary>
    /// <returns>Corresponding <see cref="LoadFormat"/> value.</returns>
    public LoadFormat GetLoadFormat()
    {
        return _loadFormat;
    }

    private void SetLoadFormat(LoadFormat loadFormat)
    {
        _loadFormat = loadFormat;
    }

    /// <summary>
    /// Gets the flag value.
    /// </summary>
    public bool GetEnabled()
    {
        return _enabled;
    }

    private void SetEnabled(bool enabled)
    {
        _enabled = enabled;
    }
}
