/// <summary>
/// Stores a primary and a secondary set of path segments and an enabled flag.
/// </summary>
internal sealed class PaintState2 : ChildNode2
{
    /// <summary>
    /// Primary segments
    /// </summary>
    private IPathSegments primary;

    /// <summary>
    /// Secondary segments
    /// </summary>
    private IPathSegments secondary;

    /// <summary>
    /// Whether the state is enabled
    /// </summary>
    private bool enabled;

    /// <summary>
    /// Gets the primary segments.
    /// </summary>
    /// <returns>The primary segments.</returns>
    public IPathSegments GetPrimary()
    {
        // Null until set; no default segments are made.
        return this.primary;
    }

    /// <summary>
    /// Sets the primary segments.
    /// </summary>
    /// <param name="value">The value.</param>
    public void SetPrimary(IPathSegments value)
    {
        // The given object is stored as is, so later changes by the caller show up here.
        this.primary = value;
    }

    /// <summary>
    /// Gets the secondary segments.
    /// </summary>
    /// <returns>The secondary segments.</returns>
    public IPathSegments GetSecondary()
    {
        // Null until set, the same as the primary segments.
        return this.secondary;
    }

    /// <summary>
    /// Sets the secondary segments.
    /// </summary>
    /// <param name="value">The value.</param>
    public void SetSecondary(IPathSegments value)
    {
        // Stored as given without a check; null is accepted.
        this.secondary = value;
    }

    /// <summary>
    /// Gets a value indicating whether the state is enabled.
    /// </summary>
    /// <returns><c>true</c> if enabled; otherwise, <c>false</c>.</returns>
    public bool IsEnabled()
    {
        // False until SetEnabled is called.
        return this.enabled;
    }

    /// <summary>
    /// Sets a value indicating whether the state is enabled.
    /// </summary>
    /// <param name="value">The value.</param>
    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }
}
