/// <summary>
/// Exception that keeps a name and a call-stack text. The constructor gives the base a fixed
/// message from StringDecoder2, stores b as the name in _tableElement and t.ToString() as the
/// detail in _pageLinks. GetName and GetDetail return those values unchanged.
/// </summary>
internal sealed class FontLookupException : ExceptionBase
{
    #region Private Members

    private string _pageLinks;
    private string _tableElement;

    #endregion

    #region Public Members

    internal FontLookupException(CallStack t, string b)
        : base(StringDecoder2.GetString(1579504974))
    {
        SetName(b);
        SetDetail(t.ToString());
    }

    internal string GetDetail()
    {
        return _pageLinks;
    }
    #endregion

    #region Private Members

    private void SetDetail(string lineSkew)
    {
        _pageLinks = lineSkew;
    }
    #endregion

    #region Public Members

    internal string GetName()
    {
        return _tableElement;
    }

    #endregion

    #region Private Members

    private void SetName(string sourceFile)
    {
        _tableElement = sourceFile;
    }

    #endregion
}
