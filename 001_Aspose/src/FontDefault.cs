/// <summary>
/// Holds one shared set of four labels and two numeric limits, each read and written through its
/// own getter and setter with no checks. The labels come from StringTable lookups when the single
/// instance is built, and both limits start at 10.
/// </summary>
internal sealed class FontDefault
{
    /// <summary>
    /// Created eagerly with the type and the constructor is private, so every caller reads and
    /// writes this one object and a setter call changes the value for all of them.
    /// </summary>
    public static readonly FontDefault Instance = new FontDefault();

    private string primaryLabel = StringTable.GetString(-301358822);
    private string secondaryLabel = StringTable.GetString(-301261575);
    private long primaryLimit = 10L;
    /// <summary>
    /// Uses the same StringTable key as primaryLabel, so the two start equal but change
    /// independently afterwards.
    /// </summary>
    private string tertiaryLabel = StringTable.GetString(-301358822);
    private string quaternaryLabel = StringTable.GetString(-301265937);
    private long secondaryLimit = 10L;

    private FontDefault()
    {
    }

    internal string GetPrimaryLabel()
    {
        return primaryLabel;
    }

    internal void SetPrimaryLabel(string value)
    {
        primaryLabel = value;
    }

    internal string GetSecondaryLabel()
    {
        return secondaryLabel;
    }

    internal void SetSecondaryLabel(string value)
    {
        secondaryLabel = value;
    }

    internal long GetPrimaryLimit()
    {
        return primaryLimit;
    }

    internal void SetPrimaryLimit(long value)
    {
        primaryLimit = value;
    }

    internal string GetTertiaryLabel()
    {
        return tertiaryLabel;
    }

    internal void SetTertiaryLabel(string value)
    {
        tertiaryLabel = value;
    }

    internal string GetQuaternaryLabel()
    {
        return quaternaryLabel;
    }

    internal void SetQuaternaryLabel(string value)
    {
        quaternaryLabel = value;
    }

    internal long GetSecondaryLimit()
    {
        return secondaryLimit;
    }

    internal void SetSecondaryLimit(long value)
    {
        secondaryLimit = value;
    }
}
