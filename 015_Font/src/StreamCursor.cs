/// <summary>
/// Holds a position and a FontInfo2 stream as two independent mutable values, read and replaced
/// through plain getters and setters.
/// </summary>
internal sealed class StreamCursor
{
    #region Fields

    private long _Position;
    private FontInfo2 _Stream;

    #endregion

    #region Public Methods

    public long GetPosition()
    {
        return this._Position;
    }

    public void SetPosition(long value)
    {
        this._Position = value;
    }

    public FontInfo2 GetStream()
    {
        return this._Stream;
    }

    public void SetStream(FontInfo2 value)
    {
        this._Stream = value;
    }

    #endregion
}
