/// <summary>
/// Holds three independent strings, each with a plain getter and setter that store and return the
/// given reference; nothing checks for null, and each field is null until set.
/// </summary>
internal sealed class TextValueHolder
{
    private string primaryText;
    private string secondaryText;
    private string tertiaryText;
    public string GetPrimaryText()
    {
        return this.primaryText;
    }

    public void SetPrimaryText(string text)
    {
        this.primaryText = text;
    }

    public string GetSecondaryText()
    {
        return this.secondaryText;
    }

    public void SetSecondaryText(string text)
    {
        this.secondaryText = text;
    }

    public string GetTertiaryText()
    {
        return this.tertiaryText;
    }

    public void SetTertiaryText(string text)
    {
        this.tertiaryText = text;
    }
}
