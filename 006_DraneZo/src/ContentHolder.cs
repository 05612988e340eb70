/// <summary>
/// Holds a mutable Payload3, a long and a string behind get/set pairs. The constructor creates a
/// new Payload3, and GetContent returns it until SetContent replaces it. GetOffset and SetOffset
/// use _maxSize, and GetLabel and SetLabel use _patternName.
/// </summary>
internal sealed class ContentHolder
{
    #region Accessors

    public Payload3 GetContent()
    {
        return this._pattern;
    }

    public void SetContent(Payload3 value)
    {
        this._pattern = value;
    }

    public long GetOffset()
    {
        return this._maxSize;
    }

    public void SetOffset(long value)
    {
        this._maxSize = value;
    }

    public string GetLabel()
    {
        return this._patternName;
    }

    public void SetLabel(string value)
    {
        this._patternName = value;
    }
    #endregion

    #region Constructor

    public ContentHolder()
    {
        _pattern = new Payload3();
    }

    #endregion

    #region Field
    private Payload3 _pattern;
    private long _maxSize;
    private string _patternName;

    #endregion
}
