/// <summary>
/// Holds the flags and the drawing mode that control rendering.
/// </summary>
internal sealed class RenderFlags
{
    private bool active;
    private bool dirty;
    private DrawMode2 viewMode;
    private bool visible;
    private bool locked;
    /// <summary>
    /// ready is the only flag that starts as true; every other flag starts false until set.
    /// </summary>
    private bool ready = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="RenderFlags"/> class.
    /// </summary>
    public RenderFlags()
    {
        // These assignments restate the field defaults; the drawing mode starts at the default
        // value of DrawMode2.
        active = false;
        viewMode = default(DrawMode2);
    }

    /// <summary>
    /// Gets the active flag.
    /// </summary>
    public bool GetActive()
    {
        return active;
    }

    /// <summary>
    /// Sets the active flag.
    /// </summary>
    public void SetActive(bool value)
    {
        active = value;
    }

    /// <summary>
    /// Gets the drawing mode.
    /// </summary>
    public DrawMode2 GetViewMode()
    {
        return viewMode;
    }

    /// <summary>
    /// Sets the drawing mode.
    /// </summary>
    public void SetViewMode(DrawMode2 value)
    {
        viewMode = value;
    }

    /// <summary>
    /// Gets the ready flag.
    /// </summary>
    public bool GetReady()
    {
        return ready;
    }

    /// <summary>
    /// Sets the ready flag.
    /// </summary>
    public void SetReady(bool value)
    {
        ready = value;
    }

    /// <summary>
    /// Gets the dirty flag.
    /// </summary>
    public bool GetDirty()
    {
        return dirty;
    }

    /// <summary>
    /// Sets the dirty flag.
    /// </summary>
    public void SetDirty(bool value)
    {
        dirty = value;
    }

    /// <summary>
    /// Gets the locked flag.
    /// </summary>
    public bool GetLocked()
    {
        return locked;
    }

    /// <summary>
    /// Sets the locked flag.
    /// </summary>
    public void SetLocked(bool value)
    {
        locked = value;
    }

    /// <summary>
    /// Gets the visible flag.
    /// </summary>
    public bool GetVisible()
    {
        return visible;
    }

    /// <summary>
    /// Sets the visible flag.
    /// </summary>
    public void SetVisible(bool value)
    {
        visible = value;
    }
}
