/// <summary>
/// Holds three text values
/// </summary>
internal sealed class TextValues
{
    /// <summary>
    /// Each value starts null and is returned exactly as last set. The setters accept null and
    /// perform no checks.
    /// </summary>
    private string _firstText;
    private string _secondText;
    private string _thirdText;

    /// <summary>
    /// Gets the first text
    /// </summary>
    public string GetFirstText()
    {
        return _firstText;
    }

    /// <summary>
    /// Sets the first text
    /// </summary>
    public void SetFirstText(string value)
    {
        _firstText = value;
    }

    /// <summary>
    /// Gets the second text
    /// </summary>
    public string GetSecondText()
    {
        return _secondText;
    }

    /// <summary>
    /// Sets the second text
    /// </summary>
    public void SetSecondText(string value)
    {
        _secondText = value;
    }

    /// <summary>
    /// Gets the third text
    /// </summary>
    public string GetThirdText()
    {
        return _thirdText;
    }

    /// <summary>
    /// Sets the third text
    /// </summary>
    public void SetThirdText(string value)
    {
        _thirdText = value;
    }
}
