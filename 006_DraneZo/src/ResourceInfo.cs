/// <summary>
/// Values are fixed once constructed, because the setters are private and only the constructor
/// calls them. Null strings are stored as given.
/// </summary>
internal sealed class ResourceInfo
{
    private string title;
    private bool enabled;
    private bool hidden;
    private string description;

    public ResourceInfo(string title, bool enabled, bool hidden, string description)
    {
        SetTitle(title);
        SetEnabled(enabled);
        SetHidden(hidden);
        SetDescription(description);
    }

    internal string GetTitle()
    {
        return title;
    }

    private void SetTitle(string value)
    {
        title = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    private void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal bool IsHidden()
    {
        return hidden;
    }

    private void SetHidden(bool value)
    {
        hidden = value;
    }

    internal string GetDescription()
    {
        return description;
    }

    private void SetDescription(string value)
    {
        description = value;
    }
}
