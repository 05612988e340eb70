/// <summary>
/// This class holds a set of flags and a level that direct how an element is handled.
/// </summary>
internal sealed class RenderFlags3 : ParserState
{
    /// <summary>
    /// Strict, Locked and Visible are public fields, so they can be changed without their setters.
    /// </summary>
    public bool Strict;

    private bool _hidden;

    public bool Locked;

    /// <summary>
    /// Starts true unless the two-argument constructor says otherwise; the other flags start false.
    /// </summary>
    private bool _enabled = true;

    /// <summary>
    /// Any int is accepted; no range is enforced.
    /// </summary>
    private int _level;

    public bool Visible;

    #region Constructors and Destructors
    /// <summary> Constructs a new instance of this class with the given level.
    ///
    /// </summary>
    /// <param name="level">The level to start with.</param>
    public RenderFlags3(int level)
    {
        this._level = level;
    }

    /// <summary> Constructs a new instance of this class with the given level and enabled flag.
    ///
    /// </summary>
    /// <param name="level">The level to start with.</param>
    /// <param name="enabled">Whether the flags start enabled.</param>
    public RenderFlags3(int level, bool enabled)
    {
        this._enabled = enabled;
        this._level = level;
    }
    #endregion

    #region Properties

    public bool IsLocked() => this.Locked;

    public bool IsStrict() => this.Strict;

    public bool IsEnabled() => this._enabled;

    public int Level() => this._level;

    public bool IsVisible() => this.Visible;

    public bool IsHidden() => this._hidden;

    public void SetHidden(bool value)
    {
        this._hidden = value;
    }

    public void SetLocked(bool value)
    {
        this.Locked = value;
    }

    public void SetStrict(bool value)
    {
        this.Strict = value;
    }

    public void SetEnabled(bool value)
    {
        this._enabled = value;
    }

    public void SetLevel(int value)
    {
        this._level = value;
    }

    public void SetVisible(bool value)
    {
        this.Visible = value;
    }
    #endregion
}
