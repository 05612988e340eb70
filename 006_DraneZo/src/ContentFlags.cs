/// <summary>
/// Holds a set of content flags.
/// </summary>
internal sealed class ContentFlags
{
    /// <summary>
    /// Dirty flag.
    /// </summary>
    private bool _isDirty;
    /// <summary>
    /// Locked flag.
    /// </summary>
    private bool _isLocked;
    /// <summary>
    /// Hidden flag.
    /// </summary>
    private bool _isHidden;

    /// <summary>
    /// Gets the dirty flag value.
    /// </summary>
    public bool GetIsDirty()
    {
        return _isDirty;
    }

    /// <summary>
    /// Sets the dirty flag value.
    /// </summary>
    public void SetIsDirty(bool value)
    {
        _isDirty = value;
    }

    /// <summary>
    /// Gets the locked flag value.
    /// </summary>
    public bool GetIsLocked()
    {
        return _isLocked;
    }

    /// <summary>
    /// Sets the locked flag value.
    /// </summary>
    public void SetIsLocked(bool value)
    {
        _isLocked = value;
    }

    /// <summary>
    /// Gets the hidden flag value.
    /// </summary>
    public bool GetIsHidden()
    {
        return _isHidden;
    }

    /// <summary>
    /// Sets the hidden flag value.
    /// </summary>
    public void SetIsHidden(bool value)
    {
        _isHidden = value;
    }

    /// <summary>
    /// Sets all flags.
    /// </summary>
    public void SetAllFlags()
    {
        // Sets every flag to true; there is no matching call that clears them all.
        _isLocked = true;
        _isHidden = true;
        _isDirty = true;
    }
}
