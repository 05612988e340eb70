/// <summary>
/// Query builder that answers every query from one fixed flag: Where and Filter return a new
/// instance with the same flag, GetFlag and Matches return it, IndexOfName and CountMatches give 0
/// when it is set and -1 when not, Label gives a table string or an empty one, and IsActive is
/// always true.
/// </summary>
internal sealed class FlagExpression : IQueryBuilder, IComparableName
{
    private readonly bool enabled;
    public FlagExpression(bool enabled)
    {
        this.enabled = enabled;
    }

    public IQueryBuilder Where(string expression)
    {
        return new FlagExpression(enabled);
    }

    public IQueryBuilder Filter(StringValue2 value)
    {
        return new FlagExpression(enabled);
    }

    public bool GetFlag(string name)
    {
        return enabled;
    }

    public bool IsActive()
    {
        return true;
    }

    public string Label()
    {
        if (!enabled)
        {
            return string.Empty;
        }

        return StringTable.GetString(-301358173);
    }

    public bool Matches(StringValue2 value)
    {
        return enabled;
    }

    public int IndexOfName(string name)
    {
        if (!enabled)
        {
            return -1;
        }

        return 0;
    }

    public int CountMatches(StringValue2 value)
    {
        if (!enabled)
        {
            return -1;
        }

        return 0;
    }
}
