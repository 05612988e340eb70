/// <summary>
/// Mutable record holding a name, optional and repeatable flags, an array of StyleState2 entries,
/// and start and end indexes. Each is exposed through a get and set pair with no checks.
/// GetNodeKind reports the fixed kind 1 for every instance.
/// </summary>
internal sealed class StyleNode2 : KeyProvider
{
    private string name;

    private bool isOptional;

    private bool isRepeatable;

    private StyleState2[] entries;

    /// <summary>
    /// Both indexes stay -1 until a caller sets them, so -1 can be tested to mean not yet set.
    /// </summary>
    private int startIndex = -1;
    private int endIndex = -1;
    public StyleNode2()
    {
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public bool GetIsOptional()
    {
        return isOptional;
    }

    public void SetIsOptional(bool value)
    {
        isOptional = value;
    }

    public bool GetIsRepeatable()
    {
        return isRepeatable;
    }

    public void SetIsRepeatable(bool value)
    {
        isRepeatable = value;
    }

    public StyleState2[] GetEntries()
    {
        return entries;
    }

    public void SetEntries(StyleState2[] value)
    {
        entries = value;
    }

    public int GetStartIndex()
    {
        return startIndex;
    }

    public void SetStartIndex(int value)
    {
        startIndex = value;
    }

    public int GetEndIndex()
    {
        return endIndex;
    }

    public void SetEndIndex(int value)
    {
        endIndex = value;
    }

    public override byte GetNodeKind()
    {
        return 1;
    }
}
