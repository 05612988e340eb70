/// <summary>
/// Represents the state of a source within a conversion
/// </summary>
internal sealed class ConversionState7 : Descriptor
{
    private string _sourceName;
    private bool _enabled;
    private bool _hidden;
    /// <summary>
    /// An empty array means no page states; it is never null unless SetPages assigns null.
    /// </summary>
    private StateHolder[] _pages = new StateHolder[0];
    /// <summary>
    /// -1 means no start page has been set.
    /// </summary>
    private int _startPage = -1;
    /// <summary>
    /// -1 means no end page has been set.
    /// </summary>
    private int _endPage = -1;

    public string GetSourceName()
    {
        return _sourceName;
    }

    public void SetSourceName(string value)
    {
        _sourceName = value;
    }

    public bool IsEnabled()
    {
        return _enabled;
    }

    public void SetEnabled(bool value)
    {
        _enabled = value;
    }

    public bool IsHidden()
    {
        return _hidden;
    }

    public void SetHidden(bool value)
    {
        _hidden = value;
    }

    public StateHolder[] GetPages()
    {
        return _pages;
    }

    public void SetPages(StateHolder[] value)
    {
        _pages = value;
    }

    public int GetStartPage()
    {
        return _startPage;
    }

    public void SetStartPage(int value)
    {
        _startPage = value;
    }

    public int GetEndPage()
    {
        return _endPage;
    }

    public void SetEndPage(int value)
    {
        _endPage = value;
    }

    /// <summary>
    /// Inherited member documentation
    /// </summary>
    public override byte GetKind()
    {
        // Kind 2 tags this descriptor as a source state.
        return 2;
    }
}
