/// <summary>
/// Holds a name, start and end tick counts and a kmy settings object, with plain get and set pairs.
/// Nothing checks that the start comes before the end.
/// </summary>
internal sealed class TimeRange
{
    private string name;

    private long startTicks;

    private kmy settings;

    private long endTicks;

    public long GetStartTicks()
    {
        return startTicks;
    }

    public void SetStartTicks(long value)
    {
        startTicks = value;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public kmy GetSettings()
    {
        return settings;
    }

    public void SetSettings(kmy value)
    {
        settings = value;
    }

    public long GetEndTicks()
    {
        return endTicks;
    }

    public void SetEndTicks(long value)
    {
        endTicks = value;
    }

    public TimeRange()
    {
        // Each instance gets its own kmy, so GetSettings returns non-null until SetSettings is
        // given null.
        settings = new kmy();
    }
}
