/// <summary>
/// Always reports neither bold nor italic, and its family-name and full-name setters discard the
/// given string.
/// </summary>
internal sealed class NameEntry : ContentWriterBase
{
    public bool IsBold()
    {
        return false;
    }

    public bool IsItalic()
    {
        return false;
    }

    public void SetFamilyName(string name)
    {
    }

    public void SetFullName(string name)
    {
    }
}
