/// <summary>
/// Holds one StringListWrapper, stored through SetContent by the constructor and read back by
/// GetContent.
/// </summary>
internal sealed class ResultHolder
{
    private StringListWrapper content;

    internal ResultHolder(StringListWrapper value)
    {
        SetContent(value);
    }

    internal StringListWrapper GetContent()
    {
        return content;
    }

    private void SetContent(StringListWrapper value)
    {
        content = value;
    }
}
